// The game scene's jobs, played from the menu with the host's typed commands: the start, moving and attacking.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;
using static GameScreen;
using static Play;

// ゲームのテストが共に使う: メニューからの開始と画面の読み取り
public static class GameScreen {
	/// <summary>
	/// Unity names each instantiated prefab with a "(Clone)" suffix, so the two characters are
	/// looked up by these names and not by their prefab names.
	/// </summary>
	public const string KNIGHT = "pfCharaKnight(Clone)";
	public const string WITCH = "pfCharaWitch(Clone)";

	// メニューでステージを選び Game_Main へ（保存データは起動前に置く）
	public static Player game( int stage = 1, params (ID id, int value)[] saves ) {
		Player p = Play.start( "Menu_Main", _ => {
			// The chosen stage is stored as one less than itself, which makes it the newest open
			// button. For example, stage 3 stores CLEAR_STAGE 2, and MenuTests shows that
			// CLEAR_STAGE 2 opens buttons up to btnStage03.
			CMN_SaveData.setData( ID.CLEAR_STAGE, stage - 1 );
			// The extra saves are written after CLEAR_STAGE, so a tuple that names ID.CLEAR_STAGE
			// wins over the value derived from stage.
			foreach( var s in saves ) { CMN_SaveData.setData( s.id, s.value ); }
		} );
		// The "00" format pads the number to two digits, so stage 3 taps "btnStage03" and stage 12
		// taps "btnStage12".
		p.tap( "btnStage" + stage.ToString( "00" ) );
		// The menu switches scene about 0.8 s after the tap, so one second is enough to reach
		// Game_Main. The first test in GameTests checks this.
		p.wait( 1 );
		return p;
	}

	// 二人が下から上がってくるまで
	public static Player playing( params (ID id, int value)[] saves ) {
		Player p = game( 1, saves );
		// Right after game(), the knight is still below y -4. After 1.6 s more, both characters
		// have reached their rows, -2.8 and -3.4.
		p.wait( 1.6f );
		return p;
	}

	public static Vector3 pos( Player p, string name ) { return p.find( name ).transform.position; }

	public static bool on( Player p, string name ) { return Play.active( p, name ); }

	// 条件が成り立つまでフレームを進める（最大 seconds 秒）
	public static bool until( Player p, Func<bool> done, float seconds ) {
		// The loop assumes 60 frames a second, so 0.6 s allows at most 36 frames. The condition is
		// checked before each frame, so if it already holds, no frame is run.
		for( int i = 0; i < seconds * 60 && !done(); i++ ) { p.frames( 1 ); }
		// The condition is read once more after the loop, so it still passes if it first becomes
		// true on the last frame.
		return done();
	}

	/// <summary>
	/// Gauges are drawn as bars scaled along x: 1 is full and 0 is empty, as the tests compare
	/// against 1f and 0.
	/// </summary>
	public static float gauge( Player p, string name ) { return p.find( name ).transform.localScale.x; }
}

// 触れる面のフリック（checkFlick_Multi）を毎フレーム読み、最後の結果を覚える
public class FlickReader : MonoBehaviour {
	/// <summary>
	/// Only non-NONE states are stored, so a flick seen on an earlier frame stays readable after
	/// later frames report NONE.
	/// </summary>
	public CMN_Touch.TOUCH_STATE seen;
	void Update() {
		// The reader needs a CMN_Touch on its own object, which is why the tests add it to
		// touchControl.
		CMN_Touch.TOUCH_STATE state = GetComponent<CMN_Touch>().checkFlick_Multi();
		if( state != CMN_Touch.TOUCH_STATE.NONE ) { seen = state; }
	}
}

public class GameTests {
	// メニューの1面から: 1面の背景と敵の並び、二人が下から定位置へ上がる
	[Fact]
	public void StageOneFromTheMenuStartsWithItsListAndBackground() {
		Player p = game();
		Assert.Equal( "Game_Main", p.scene );
		Assert.Equal( "bg_stage01a", sprite( p, "listObjBG0" ) );
		// Right after game() the knight is still rising from below.
		Assert.True( pos( p, KNIGHT ).y < -4f );
		p.wait( 1.6f );
		Assert.Equal( -2.8f, pos( p, KNIGHT ).y, 2 );
		Assert.Equal( -3.4f, pos( p, WITCH ).y, 2 );
		// Slimes appear a little after the characters settle, so the test polls for up to one
		// second.
		Assert.True( until( p, () => p.find( "pfEnemySlime00(Clone)" ) != null, 1f ) );
		Assert.Empty( Engine.errors );
	}

	// ドラッグで勇者が範囲の中を動き、魔女が遅れて付いてくる
	[Fact]
	public void DragMovesTheKnightWithinItsAreaAndTheWitchFollows() {
		Player p = playing();
		FlickReader flick = p.find( "touchControl" ).AddComponent<FlickReader>();
		// A string of two numbers presses at a world position rather than on a named object.
		p.press( "0 -2" );
		p.frames( 10 );
		// An offset of 6,6 would carry the knight well past 2.9,2.3, so those values are the edges
		// of its area. The same drag registers as FLICK_UP on touchControl.
		p.drag( 6, 6 );
		Assert.Equal( CMN_Touch.TOUCH_STATE.FLICK_UP, flick.seen );
		Assert.Equal( 2.9f, pos( p, KNIGHT ).x, 2 );
		Assert.Equal( 2.3f, pos( p, KNIGHT ).y, 2 );
		// The witch trails behind. Right after the drag it is still low; 12 frames later it has
		// the knight's x and sits 0.6 below it (2.3 - 0.6 = 1.7), the same gap as the rows at the
		// start.
		Assert.True( pos( p, WITCH ).y < 0 );
		p.frames( 12 );
		Assert.Equal( 2.9f, pos( p, WITCH ).x, 2 );
		Assert.Equal( 1.7f, pos( p, WITCH ).y, 2 );
		p.release();
		Assert.Empty( Engine.errors );
	}

	// タップで斬り、続けてタップすると連続技になる
	[Fact]
	public void TapStrikesAndTapsChainTheCombo() {
		Player p = playing();
		p.tap( "touchControl" );
		// The first strike appears in the same tap call, with no frame advanced.
		Assert.NotNull( p.find( "pfAttackNormal1(Clone)" ) );
		p.tap( "touchControl" );
		// Later hits of the combo can take several frames to appear, so each one is polled for up
		// to 0.6 s.
		Assert.True( until( p, () => p.find( "pfAttackNormal2(Clone)" ) != null, 0.6f ) );
		p.tap( "touchControl" );
		Assert.True( until( p, () => p.find( "pfAttackNormal3(Clone)" ) != null, 0.6f ) );
		Assert.Empty( Engine.errors );
	}

	// 押し続けると溜まり（オーラ）、離すと溜め攻撃
	[Fact]
	public void HoldChargesAndReleaseFiresTheChargeAttack() {
		Player p = playing();
		p.press( "touchControl" );
		p.wait( 0.5f );
		Assert.True( on( p, "objChargeAura" ) );
		// The press is held for 0.5 + 2.2 = 2.7 s in total before release.
		p.wait( 2.2f );
		p.release();
		Assert.False( on( p, "objChargeAura" ) );
		Assert.NotNull( p.find( "pfAttackCharge(Clone)" ) );
		// A charged release fires only the charge attack and no first normal strike.
		Assert.Null( p.find( "pfAttackNormal1(Clone)" ) );
		Assert.Empty( Engine.errors );
	}

	// 後ろの魔女はタップなしで攻撃する、勇者はしない
	[Fact]
	public void TheFollowerAttacksOnItsOwn() {
		Player p = playing();
		Assert.True( until( p, () => p.find( "pfAttackBomb(Clone)" ) != null, 1f ) );
		p.wait( 1 );
		// Two seconds with no tap pass without any knight strike.
		Assert.Null( p.find( "pfAttackNormal1(Clone)" ) );
		Assert.Empty( Engine.errors );
	}

	// 自動攻撃の設定では、タップなしで勇者が連続技を出す
	[Fact]
	public void TheAutoAttackOptionStrikesWithoutTaps() {
		Player p = playing( ( ID.OPTION_AUTO_ATTACK, 1 ) );
		// Reaching the second combo hit shows that the auto attack chains as well.
		Assert.True( until( p, () => p.find( "pfAttackNormal2(Clone)" ) != null, 1f ) );
		Assert.Empty( Engine.errors );
	}
}
