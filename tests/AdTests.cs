// The ad from the result: it plays to the bonus game, fails to the menu, or is not ready and
// returns to the result. The stand-in ad answers as the test chooses.
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;
using static GameScreen;
using static Play;

public class AdTests {
	// 二人が倒れて結果へ。3回目からは確率で広告ボタンが出る（出るまでやり直す）
	static Player resultWithAd() {
		Player p = playing( ( ID.AD_COUNT, 2 ) );
		// Tries up to five results. Each result without the button must have raised the ad count
		// past 2; the test then ends to the menu and starts stage 1 again. After the fifth result
		// the button must be there.
		for( int i = 0; ; i++ ) {
			Assert.True( until( p, () => on( p, "clsResultWindow" ), 30f ) );
			if( on( p, "btnPlayCM" ) || i == 4 ) { break; }
			Assert.True( Play.save( ID.AD_COUNT ) > 2 );
			p.tap( "btnEnd" );
			p.frames( 2 );
			p.tap( "btnStage01" );
			p.wait( 2.6f );
		}
		Assert.True( on( p, "btnPlayCM" ) );
		// Showing the button resets AD_COUNT to 0.
		Assert.Equal( 0, Play.save( ID.AD_COUNT ) );
		return p;
	}

	// 最後まで見ると SBG_Load からボーナスゲームへ
	[Fact]
	public void AFinishedAdLoadsTheBonusGame() {
		Player p = resultWithAd();
		p.tap( "btnPlayCM" );
		Assert.Contains( "[ad] playing", Play.output.ToString() );
		Assert.False( on( p, "objWindow_PlayFinish" ) );
		// The ad runs AD_FRAMES frames; SBG_Load then needs two more frames to reach SBG_Main.
		p.frames( Advertisement.AD_FRAMES );
		Assert.Equal( "SBG_Load", p.scene );
		p.frames( 2 );
		Assert.Equal( "SBG_Main", p.scene );
		Assert.Empty( Engine.errors );
	}

	// 再生に失敗すると失敗の窓、OK でメニューへ
	[Fact]
	public void AFailedAdShowsItsWindowAndOkEndsToTheMenu() {
		Player p = resultWithAd();
		// The answer is set before the tap, so the ad that the tap starts fails.
		Advertisement.answer = ShowResult.Failed;
		p.tap( "btnPlayCM" );
		p.frames( Advertisement.AD_FRAMES );
		Assert.True( on( p, "clsWindow_PlayFailed" ) );
		Assert.Equal( "Game_Main", p.scene );
		p.tap( "btnEnter" );
		p.frames( 1 );
		Assert.Contains( "[scene] Menu_Load", Play.output.ToString() );
		Assert.Equal( "Menu_Main", p.scene );
		Assert.Empty( Engine.errors );
	}

	// 広告が用意できていないと初期化失敗の窓、OK で結果に戻る
	[Fact]
	public void AnAdNotReadyShowsItsWindowAndOkReturnsToTheResult() {
		Player p = resultWithAd();
		// With no ad available, the failure window appears on the tap itself, with no extra frames
		// stepped.
		Advertisement.available = false;
		p.tap( "btnPlayCM" );
		Assert.True( on( p, "clsWindow_InitFailed" ) );
		Assert.DoesNotContain( "[ad] playing", Play.output.ToString() );
		p.tap( "btnEnter" );
		Assert.False( on( p, "clsWindow_InitFailed" ) );
		Assert.True( on( p, "clsResultWindow" ) );
		p.tap( "btnEnd" );
		Assert.Equal( "Menu_Load", p.scene );
		Assert.Empty( Engine.errors );
	}
}
