// The game scene: the knight and the witch scroll up through a stage of enemies to its boss,
// then the result. The stage comes from objGlobal (GM_Global), kept from the menu.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Z = GamePrefabs;

public static partial class Scenes {
	[Scene( "Game_Main" )]
	static void Game_Main() {
		Build.common();

		// The manager is created first, and each part is assigned to it as it is built.
		GM_GameManager gm = Build.add<GM_GameManager>( "GameManager" );
		gm._clsBG = gameBG();
		// The game uses GM_PlayerManager as the type argument, while other scenes can pass their
		// own subclass.
		gm._clsPlayer = Z.player<GM_PlayerManager>();
		gm._clsEnemy = Z.enemyManager();
		gm._clsItem = Z.itemManager();

		// 上の表示: スコア、撃破数、獲得金額、ポーズボタン
		GameObject header;
		( header, gm._clsScorePoint, gm._clsScoreKill, gm._clsScoreMoney ) = Z.header();
		// Header sits at the origin at z Z_BUTTON, so the pause button ends up at (3.05, 5.35) in
		// front of play.
		gm._btnPause = Build.button( "btnPause", header, 3.05f, 5.35f, 0.9f, 0.9f );

		// ボスの HP ゲージ
		GM_BossStatus boss = Build.add<GM_BossStatus>( "BossStatus", null, 0, 4.6f );
		// add<T> takes no z, so the position is set again to put the gauge at Z_BUTTON.
		boss.transform.position = new Vector3( 0, 4.6f, Z.Z_BUTTON );
		boss._objGaugeHP = Build.obj( "objGaugeHP", boss.gameObject );
		Build.draw( boss._objGaugeHP, "boss_gauge_frame" );
		// The fill is 2.5 to the left of the frame and 0.1 nearer the camera, so it draws over the
		// frame.
		boss._objGaugeHP_Gauge = Build.obj( "objGaugeHP_Gauge", boss._objGaugeHP, -2.5f, 0, -0.1f );
		Build.draw( boss._objGaugeHP_Gauge, "boss_gauge_hp" );
		// The HP gauge starts hidden.
		boss._objGaugeHP.SetActive( false );

		Build.add<GM_CameraControl>( "objCameraControl" );

		// 窓: ポーズ、結果、警告、クリア
		gm._clsPauseWindow = gamePauseWindow();
		gm._clsResultWindow = gameResultWindow();
		GM_WarningWindow warning = Build.add<GM_WarningWindow>( "clsWarningWindow", null, 0, 1.0f );
		// As with the boss gauge, z is set separately so the warning sits at Z_WINDOW.
		warning.transform.position = new Vector3( 0, 1.0f, Z.Z_WINDOW );
		warning._objFontWarning = Z.sprite( "objFontWarning", warning.gameObject, "font_warning" );
		// On trgPlay the warning text fades from alpha 1 to 0 over 2 seconds. The window itself
		// then starts inactive.
		Z.fade( warning._objFontWarning.GetComponent<Animator>(), "warning", 2.0f, ( 0f, 1f ), ( 2.0f, 0f ) ).trigger = "trgPlay";
		warning.gameObject.SetActive( false );
		gm._clsWarningWindow = warning;
		gm._objClearWindow = Build.obj( "objClearWindow", null, 0, 1.0f, Z.Z_WINDOW );
		Build.draw( gm._objClearWindow, "stage_clear" );

		gm._pfUnityAds = Z.unityAds();
		gm._clsAudioSE = Z.audioSE();
		Z.audioSE_Pause();
		gm._clsAudioBGM = Z.audioBGM();
	}

	// 背景: 3枚のブロックが流れ、それぞれ左右の壁を持つ。壁の当たり判定、ボス戦の暗幕
	static GM_BG gameBG() {
		GM_BG bg = Build.add<GM_BG>( "clsBG" );
		// Every public Sprite field of GM_BG gets the sprite "bg_" plus the field name after its
		// first four characters, lowercased. A field named "_sprForest" would get "bg_forest".
		foreach( FieldInfo f in typeof( GM_BG ).GetFields().Where( f => f.FieldType == typeof( Sprite ) ) ) {
			f.SetValue( bg, Build.sprite( "bg_" + f.Name.Substring( 4 ).ToLower() ) );
		}
		bg._listObjBG = new GameObject[3];
		bg._listObjWall = new GameObject[6];
		for( int i = 0; i < 3; i++ ) {
			// The three blocks are 7.68 apart: y = -2.28, 5.40 and 13.08.
			bg._listObjBG[i] = Build.obj( "listObjBG" + i, bg.gameObject, 0, -2.28f + 7.68f * i, Z.Z_BG );
			Build.draw( bg._listObjBG[i], null );
			for( int j = 0; j < 2; j++ ) {
				// Walls are numbered i * 2 + j, so block 1 holds wall 2 (left, x -3.3) and wall 3
				// (right, x 3.3), both 1 unit nearer than their block.
				GameObject wall = Build.obj( "listObjWall" + ( i * 2 + j ), bg._listObjBG[i], j == 0 ? -3.3f : 3.3f, 0, -1f );
				Build.draw( wall, null );
				bg._listObjWall[i * 2 + j] = wall;
			}
		}
		// The stop layer sits at Z_BG - 2 = 998, and the collider group at 997.
		bg._objBG_Stop = Build.obj( "objBG_Stop", bg.gameObject, 0, 0, Z.Z_BG - 2 );
		Build.draw( bg._objBG_Stop, null );
		bg._objWallCollider = Build.obj( "objWallCollider", bg.gameObject, 0, 0, Z.Z_BG - 3 );
		// The solid side walls are 0.3 wide and the full 11.84 high at x ±3.45. They belong to the
		// collider group, not to the scrolling blocks.
		Build.box( Build.obj( "WallLeft", bg._objWallCollider, -3.45f, 0 ), 0.3f, 11.84f );
		Build.box( Build.obj( "WallRight", bg._objWallCollider, 3.45f, 0 ), 0.3f, 11.84f );
		bg._objBossDark = Z.sprite( "objBossDark", bg.gameObject, "boss_dark", 0, 0, 100f );
		// The dark cover starts fully transparent, at z 100 relative to the background root.
		bg._objBossDark.GetComponent<SpriteRenderer>().color = new Color( 1, 1, 1, 0 );
		Animator dark = bg._objBossDark.GetComponent<Animator>();
		// Both clips use flgPlay: dark_in ends at alpha 0.5 and dark_out at 0.
		Z.fade( dark, "dark_in", 1.0f, ( 0.5f, 0.25f ), ( 1.0f, 0.5f ) ).boolName = "flgPlay";
		Z.fade( dark, "dark_out", 1.0f, ( 0.5f, 0.25f ), ( 1.0f, 0f ) ).boolName = "flgPlay";
		// This must come right after dark_out is added, because Last() picks the newest clip. It
		// marks dark_out as the clip for flgPlay being false.
		dark.clips.Last().boolValue = false;
		return bg;
	}

	static GM_PauseWindow gamePauseWindow() {
		GM_PauseWindow w = Build.add<GM_PauseWindow>( "clsPauseWindow" );
		w.transform.position = new Vector3( 0, 0, Z.Z_WINDOW );
		Build.draw( w.gameObject, "pause_window" );
		w._btnResume = Build.button( "btnResume", w.gameObject, 0, 0.6f, 3.0f, 0.9f );
		w._btnTitle = Build.button( "btnTitle", w.gameObject, 0, -0.8f, 3.0f, 0.9f );
		// The pause window starts inactive.
		w.gameObject.SetActive( false );
		return w;
	}

	static GM_ResultWindow gameResultWindow() {
		GM_ResultWindow w = Build.add<GM_ResultWindow>( "clsResultWindow" );
		w.transform.position = new Vector3( 0, 0, Z.Z_WINDOW );
		Build.draw( w.gameObject, "result_window" );
		// Score, high score and money show 8 digits and kills show 5. The ones digit sits at x
		// 2.0, so 8 digits reach left to 2.0 - 7 * 0.3 = -0.1.
		w._clsScore = Build.score( "clsScore", w.gameObject, 2.0f, 2.4f, 8 );
		w._clsHighScore = Build.score( "clsHighScore", w.gameObject, 2.0f, 1.6f, 8 );
		w._objHighScore = Build.obj( "objHighScore", w.gameObject, 0.9f, 1.6f );
		Build.draw( w._objHighScore, "new_record" );
		w._clsKill = Build.score( "clsKill", w.gameObject, 2.0f, 0.8f, 5 );
		w._clsMoney = Build.score( "clsMoney", w.gameObject, 2.0f, 0f, 8 );
		w._objDoll = Build.obj( "objDoll", w.gameObject, -2.2f, 0f );
		Build.draw( w._objDoll, "doll_x4" );
		w._btnEnd = Build.button( "btnEnd", w.gameObject, -1.3f, -2.5f, 2.2f, 0.9f );
		w._btnPlayCM = Build.button( "btnPlayCM", w.gameObject, 1.3f, -2.5f, 2.2f, 0.9f );
		// The result window starts inactive.
		w.gameObject.SetActive( false );
		return w;
	}
}
