// The tutorial (Tutorial_Main): the game's pair, enemies, items and scores under
// GM_GameManager_Tutorial, its seven OK windows and six instruction images. Each window's OK starts
// the next step: knight attack, knight charge, change, witch attack, witch charge, SP attack.
using UnityEngine;
using Z = GamePrefabs;

public static partial class Scenes {
	const int TUTORIAL_WINDOWS = 7;
	const int TUTORIAL_INSTRUCTS = 6;

	[Scene( "Tutorial_Main" )]
	static void Tutorial_Main() {
		Build.common();
		Build.draw( Build.obj( "BG", null, 0, 0, Z.Z_BG ), "tutorial_bg" );

		GM_GameManager_Tutorial gm = Build.add<GM_GameManager_Tutorial>( "GameManager" );
		gm._clsPlayer = Z.player<GM_PlayerManager_Tutorial>();

		// 敵: リスト GM_EnemyList_Tutorial が呼ぶスライム 00〜03 はチュートリアル用
		// 00 は通常攻撃、01 は溜め攻撃、02 は魔女の攻撃、03 は SP 攻撃で倒す
		GM_EnemyManager em = Z.enemyManager();
		em._pfEnemySlime00 = tutorialSlime( "EnemySlimeTutorial00", 15, 0 );
		em._pfEnemySlime01 = tutorialSlime( "EnemySlimeTutorial01", 30, 25 );
		em._pfEnemySlime02 = tutorialSlime( "EnemySlimeTutorial02", 15, 0 );
		em._pfEnemySlime03 = tutorialSlime( "EnemySlimeTutorial03", 60, 50 );
		gm._clsEnemy = em;
		gm._clsItem = Z.itemManager();

		// 上の表示: スコア、撃破数、獲得金額
		( _, gm._clsScorePoint, gm._clsScoreKill, gm._clsScoreMoney ) = Z.header();

		Build.add<GM_CameraControl>( "objCameraControl" );

		// 操作説明の画像（手順ごと）と、手順の間の窓（OK で次へ）
		gm._listInstructTutorial = new GameObject[TUTORIAL_INSTRUCTS];
		for( int i = 0; i < TUTORIAL_INSTRUCTS; i++ ) {
			gm._listInstructTutorial[i] = Build.obj( "listInstructTutorial" + i, null, 0, 3.8f, Z.Z_BUTTON );
			Build.draw( gm._listInstructTutorial[i], "tutorial_instruct" + i );
		}
		gm._listWindowTutorial = new CMN_WindowEnter[TUTORIAL_WINDOWS];
		for( int i = 0; i < TUTORIAL_WINDOWS; i++ ) {
			GameObject w = Build.obj( "listWindowTutorial" + i, null, 0, 0.5f, Z.Z_WINDOW );
			Build.draw( w, "tutorial_window" + i );
			CMN_WindowEnter win = Build.add<CMN_WindowEnter>( w );
			win._btnEnter = Build.button( "btnEnter", w, 0, -1.6f, 2.0f, 0.8f );
			gm._listWindowTutorial[i] = win;
		}

		gm._clsAudioSE = Z.audioSE();
		Z.audioSE_Pause();
		gm._clsAudioBGM = Z.audioBGM();
	}

	// チュートリアルのスライム: その場で止まり、damageBorder 未満の攻撃は効かない
	static GameObject tutorialSlime( string name, float life, int damageBorder ) {
		GameObject pf = Build.prefab( "pf" + name );
		pf.tag = "Enemy";
		Build.draw( pf, name );
		Build.box( pf, 0.6f, 0.6f );
		Build.add<Rigidbody2D>( pf ).gravityScale = 0;
		Build.add<Animator>( pf );
		GM_Enemy_Slime_Tutorial00 e = Build.add<GM_Enemy_Slime_Tutorial00>( pf );
		e._anchorPoint = new Vector2( 0.3f, 0.3f );
		e._life = life;
		e._speed = 0.01f;
		e._damage = 200;
		e._score = 100;
		e._notKill = false;
		e._knockback = 1f;
		e._item = new[] { GM_ItemManager.KIND.MONEY_0001 };
		e._damageBorder = damageBorder;
		return pf;
	}
}
