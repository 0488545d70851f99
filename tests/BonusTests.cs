/*
 * Starts the bonus game from SBG_Load with gravity zeroed beforehand and checks that SBG_Main sets
 * a downward gravity. It then pulls the power gauge ten times: the first pull fills the gauge and
 * launches a ball upward with SE_BallPush. After all ten, the first ball is gone and Menu_Load
 * follows within 600 frames.
 */
using UnityEngine;
using Xunit;

public class BonusTests {
	// 引っ張って離すとボールが飛び、落ちて消え、全部なくなるとメニューへ
	[Fact]
	public void BallsFlyFallAndTheMenuReturns() {
		Player p = Play.start( "SBG_Load", _ => Physics2D.gravity = new Vector2( 0, 0 ) );
		p.frames( 2 );
		Assert.Equal( "SBG_Main", p.scene );
		Assert.True( Physics2D.gravity.y < 0 );

		p.press( "touchPowerGauge" );
		p.drag( 2.9f, -5.8f );
		Assert.Equal( 1f, p.find( "objGauge" ).transform.localScale.y );
		p.release();
		GameObject ball = p.find( "pfBall_Normal(Clone)" );
		AudioSource push = p.find( "audioSE" ).GetComponent<AudioSource>();
		Assert.True( push.isPlaying && push.clip.name == "SE_BallPush" );
		p.wait( 0.5f );
		Assert.Equal( 0f, p.find( "objGauge" ).transform.localScale.y );
		Assert.True( ball.transform.position.y > 0 );

		for( int i = 1; i < 10; i++ ) {
			p.press( "touchPowerGauge" );
			p.drag( 2.9f, -5.3f );
			p.release();
			p.wait( 0.5f );
		}
		Assert.True( ball == null );
		for( int i = 0; i < 600 && p.scene == "SBG_Main"; i++ ) { p.frames( 1 ); }
		Assert.Equal( "Menu_Load", p.scene );
	}
}
