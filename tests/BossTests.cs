// Every boss class fought to its defeat in Game_Main, and an endless mode that goes on past its first boss.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;
using static GameScreen;
using static Play;

public class BossTests {
	// 鍛えた二人（攻撃、防御、速さ、範囲が最高）と自動攻撃
	static readonly (ID, int)[] TRAINED = {
		( ID.KNIGHT_LEVEL_OFFENSE, 9 ), ( ID.KNIGHT_LEVEL_DEFENSE, 9 ), ( ID.KNIGHT_LEVEL_ATTACK_SPEED, 9 ), ( ID.KNIGHT_LEVEL_ATTACK_AREA, 9 ),
		( ID.WITCH_LEVEL_OFFENSE, 9 ), ( ID.WITCH_LEVEL_DEFENSE, 9 ), ( ID.WITCH_LEVEL_ATTACK_SPEED, 9 ), ( ID.WITCH_LEVEL_ATTACK_AREA, 9 ),
		( ID.OPTION_AUTO_ATTACK, 1 ) };

	// ボスの HP ゲージ（BossStatus の子）が出ているか
	static bool gaugeOn( Player p ) { return GameObject.Find( "BossStatus" ).transform.FindChild( "objGaugeHP" ).gameObject.activeInHierarchy; }

	// 背景が流れているか
	static bool scrolls( Player p ) {
		// Two frames pass between the readings of listObjBG0, so each call also advances the game.
		float y = pos( p, "listObjBG0" ).y;
		p.frames( 2 );
		return pos( p, "listObjBG0" ).y != y;
	}

	// 勇者をボスの下へ（押して、動かして、離す）
	static void follow( Player p, GameObject boss ) {
		Vector3 k = pos( p, KNIGHT ), b = boss.transform.position;
		p.press( "0 0" );
		p.frames( 7 );
		// The press is at world (0, 0), so the finger moves by the gap between the knight and the
		// target: 2 below the boss, x kept within ±2.9 and y within -2.8 to 2.3. E.g. knight x 1,
		// boss x 4 → target 2.9 → drag to x 1.9.
		p.drag( Math.Clamp( b.x, -2.9f, 2.9f ) - k.x, Math.Clamp( b.y - 2f, -2.8f, 2.3f ) - k.y );
		p.release();
	}

	// ボスと戦う: ゲージが消えるまで。手下（雑魚、炎、弾）が出たか、最初の傷の時に背景が止まっていたか
	static (bool helper, bool stopped) fight( Player p, GameObject boss, string helper, float seconds ) {
		bool seen = false, hit = false, stopped = false;
		// Stops when the gauge hides or after seconds × 60 loop passes (2400 for 40). On every
		// 40th pass the knight is moved under the boss again while the boss exists, and that
		// follow steps ten frames of its own.
		for( int f = 0; gaugeOn( p ) && f < seconds * 60; f++ ) {
			if( f % 40 == 0 && boss ) { follow( p, boss ); }
			p.frames( 1 );
			seen |= Engine.sceneObjects().Any( g => g.name == helper + "(Clone)" );
			// Only the first frame on which the HP gauge drops below full checks scrolling, and
			// that check itself steps two more frames.
			if( !hit && gauge( p, "objGaugeHP_Gauge" ) < 1f ) {
				hit = true;
				stopped = !scrolls( p );
				// 王は変身のアニメーションが終わってから戦う
				Assert.True( boss.transform.FindChild( "objBody" ).GetComponent<CMN_AnimatorFlag>()?.flgOn ?? true );
			}
		}
		return ( seen, stopped );
	}

	// ステージの敵がまた上から来て、背景が流れる
	static bool stageGoesOn( Player p ) {
		// An enemy prefab above y 6 within 10 seconds, then a moving background.
		return until( p, () => Engine.sceneObjects().Any( g => g.name.StartsWith( "pfEnemy" ) && g.transform.position.y > 6f ), 10f ) && scrolls( p );
	}

	// 各ボスのステージで、敵の並びの E_BOSS と同じ命令でボスを呼び、二人の攻撃で倒す
	[Theory]
	[InlineData( 1, "Serpent00", true, "pfBossSerpentZako00" )]
	[InlineData( 11, "Serpent10", true, "pfBossSerpentZako10" )]
	[InlineData( 2, "WoodTree00", true, "pfEnemyWoodMan00" )]
	[InlineData( 12, "WoodTree10", true, "pfEnemyWoodMan10" )]
	[InlineData( 3, "Bat00", true, "pfBossBatZako00" )]
	[InlineData( 13, "Bat10", true, "pfBossBatZako10" )]
	[InlineData( 4, "Golem00", false, "pfBossShot" )]
	[InlineData( 14, "Golem10", false, "pfBossShot" )]
	[InlineData( 5, "Priest00", true, "pfBossPriestFire00" )]
	[InlineData( 15, "Priest10", true, "pfBossPriestFire10" )]
	[InlineData( 6, "Spirit00", false, "pfBossShot" )]
	[InlineData( 16, "Spirit10", false, "pfBossShot" )]
	[InlineData( 7, "Crystal00", true, "pfBossCrystal01" )]
	[InlineData( 17, "Crystal10", true, "pfBossCrystal11" )]
	[InlineData( 8, "Prince00", true, "pfBossPrinceFire00" )]
	// 王子10 の炎はコードのとおり 00 のもの
	[InlineData( 18, "Prince10", true, "pfBossPrinceFire00" )]
	// 9面と19面はすぐに最初のボスが出るので、王は前の面で
	[InlineData( 8, "King00", true, "pfBossKingFire00" )]
	[InlineData( 18, "King10", true, "pfBossKingFire10" )]
	public void EachBossIsFoughtToItsDefeatAndTheStageGoesOn( int stage, string name, bool stops, string helper ) {
		Player p = game( stage, TRAINED );
		p.wait( 1.6f );
		GM_EnemyManager em = p.find( "objEnemy" ).GetComponent<GM_EnemyManager>();
		// "Serpent00" becomes BOSS_SERPENT_00 and "WoodTree10" becomes BOSS_WOODTREE_10, the ENEMY
		// name parsed below.
		string id = "BOSS_" + name.Substring( 0, name.Length - 2 ).ToUpper() + "_" + name.Substring( name.Length - 2 );
		// setCommand is private, so reflection calls it with a row shaped like the stage tables:
		// time 0, E_BOSS, the boss, x 0, START_POS_Y.
		typeof( GM_EnemyManager ).GetMethod( "setCommand", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( em,
			new object[] { 0f, GM_EnemyList.COMMAND.E_BOSS, Enum.Parse<GM_EnemyList.ENEMY>( id ), 0f, GM_EnemyList.START_POS_Y } );
		p.frames( 1 );
		GameObject boss = p.find( "pfBoss" + name + "(Clone)" );
		Assert.NotNull( boss );
		Assert.True( gaugeOn( p ) );
		var (seen, stopped) = fight( p, boss, helper, 40f );
		Assert.False( gaugeOn( p ) );
		// A destroyed boss counts as false through Unity's object test.
		Assert.False( boss );
		Assert.True( seen );
		// The Golem and Spirit rows expect the background to still be scrolling at the first hit.
		Assert.Equal( stops, stopped );
		Assert.True( stageGoesOn( p ) );
		Assert.False( on( p, "objClearWindow" ) );
		Assert.Empty( Engine.errors );
	}

	// 水晶は勇者へ向きを変えながら迫る。右へ少し下りる時に勇者が上へ動くと、近い回り方（上）へ向く
	[Fact]
	public void ACrystalTurnsTheShortWayTowardThePlayer() {
		Player p = playing();
		Vector3 pl = pos( p, "objPlayer" );
		// The crystal starts 3.4 left of the player and 0.2 above.
		GameObject crystal = p.find( "objEnemy" ).GetComponent<GM_EnemyManager>().createChara( GM_EnemyList.ENEMY.BOSS_CRYSTAL_01, pl.x - 3.4f, pl.y + 0.2f );
		p.frames( 35 );
		p.press( "0 -2" );
		p.frames( 7 );
		// Pressed at y -2 and dragged to -1.2, the finger moves up 0.8.
		p.drag( 0, -1.2f );
		p.release();
		p.frames( 20 );
		float y = crystal.transform.position.y;
		p.frames( 10 );
		Assert.True( crystal.transform.position.y > y );
		Assert.Empty( Engine.errors );
	}

	// 天界のエンドレス: ランダムの敵の後にランダムのボス、倒すと次の段へ続く
	[Fact]
	public void AnEndlessModeGoesOnPastItsFirstBoss() {
		Player p = Play.start( "Menu_Main", _ => {
			// Saved before the menu scene loads, with stage 19 cleared and the pair trained.
			CMN_SaveData.setData( ID.CLEAR_STAGE, 19 );
			foreach( var (id, value) in TRAINED ) { CMN_SaveData.setData( id, value ); }
		} );
		p.tap( "btnEndless03" );
		p.wait( 1 );
		Assert.True( until( p, () => gaugeOn( p ), 90f ) );
		// fight reads the boss's objBody child, so only pfBoss objects that have one are taken,
		// the first in scene order.
		GameObject boss = Engine.sceneObjects().First( g => g.name.StartsWith( "pfBoss" ) && g.transform.FindChild( "objBody" ) != null );
		// The helper and scroll results are not checked here.
		fight( p, boss, "pfBoss", 40f );
		Assert.False( gaugeOn( p ) );
		Assert.True( stageGoesOn( p ) );
		Assert.False( on( p, "objClearWindow" ) );
		Assert.Empty( Engine.errors );
	}
}
