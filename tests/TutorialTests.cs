/*
 * Plays the whole tutorial from Title_Main on a fresh save: each of seven windows is confirmed
 * with its OK button, then the step it explains is done with touches, drags and holds, until
 * progress is saved as 1 and Menu_Main opens with no engine errors.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	// 指を置いて二人を (x, y) へ動かし、hold 秒そのまま押してから離す
	static void moveTo( Player p, float x, float y, float hold = 0f ) {
		// The drag is the target minus the player's current position, so x and y are world
		// positions, not offsets.
		Vector3 pos = p.find( "objPlayer" ).transform.position;
		p.press( "0 0" );
		p.wait( 0.2f );
		p.drag( x - pos.x, y - pos.y );
		p.wait( hold );
		p.release();
	}

	// 開いている窓の OK で次の手順へ（その操作説明が出る）
	static void ok( Player p, int window ) {
		Assert.True( Play.active( p, "listWindowTutorial" + window ) );
		p.tap( "listWindowTutorial" + window + "/btnEnter" );
		Assert.False( Play.active( p, "listWindowTutorial" + window ) );
		// Window 6 is the last one and has no instructions after it, because it leads to the menu.
		if( window < 6 ) { Assert.True( Play.active( p, "listInstructTutorial" + window ) ); }
	}

	// タイトルから初めての時はチュートリアル: 各手順を終えると次の窓、最後の窓の後はメニューへ
	[Fact]
	public void PlayedToItsEndOpensTheMenu() {
		Player p = Play.start( "Title_Main" );
		p.tap( "btnScreen" );
		Assert.Equal( "Tutorial_Main", p.scene );
		p.wait( 2 );

		ok( p, 0 );		// 勇者の通常攻撃: 右、左、上のスライムを斬る
		foreach( var (x, y) in new[] { ( 2.2f, -0.6f ), ( -2.2f, -0.6f ), ( 0f, 1.5f ) } ) {
			moveTo( p, x, y );
			p.wait( 0.3f );
			p.tap( "0 0" );
			p.wait( 0.6f );
			p.tap( "0 0" );
			p.wait( 1 );
		}

		ok( p, 1 );		// 勇者の溜め攻撃でしか倒れないスライム
		p.wait( 0.5f );
		foreach( var (x, y) in new[] { ( 2.2f, -1f ), ( -2.2f, -1f ), ( 0f, 1f ) } ) {
			// Holding 2.8 seconds before release gives the charged attack.
			moveTo( p, x, y, 2.8f );
			p.wait( 1 );
		}

		ok( p, 2 );		// 勇者と魔女の切り替え
		p.wait( 0.2f );
		p.tap( "btnCharaChange" );
		p.wait( 0.6f );

		ok( p, 3 );		// 魔女は上へ撃ち続ける
		foreach( float x in new[] { 0f, 2.5f, -2.5f } ) {
			moveTo( p, x, 1f );
			p.wait( 2.5f );
		}

		ok( p, 4 );		// 魔女の溜め攻撃
		p.wait( 0.3f );
		foreach( float x in new[] { -2.5f, 2.5f, 0f } ) {
			moveTo( p, x, -2f, 2.8f );
			p.wait( 1 );
		}

		ok( p, 5 );		// SP 攻撃（ゲージは満タンにされている）
		p.wait( 0.3f );
		p.tap( "btnAttackSP" );
		p.wait( 1.5f );

		// Progress is saved before the last window is confirmed.
		Assert.Equal( 1, Play.save( CMN_SaveData.SAVE_ID.FLAG_PROGRESS ) );
		ok( p, 6 );
		// The move to the menu needs two frames to show in the scene.
		p.frames( 2 );
		Assert.Equal( "Menu_Main", p.scene );
		Assert.Empty( Engine.errors );
	}
}
