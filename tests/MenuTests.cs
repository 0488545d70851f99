/*
 * Menu tests either start Menu_Main with save data seeded by the setup callback, or start Splash
 * and pass through the title. They then tap objects by name and check which windows and buttons
 * are active, which sprites are shown, which scene is loaded and which values are saved.
 * MenuScreen.start seeds a single save value, and on is a short name for Play.active. The
 * wide-screen test changes Unity's static Screen size and sets 720×1184 back in finally for the
 * other tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;

// メニューのテストが共に使う: 保存データを置いてメニューから
public static class MenuScreen {
	/// <summary>
	/// The default writes MONEY 0, so a caller with nothing to seed still starts from a known money
	/// value.
	/// </summary>
	public static Player start( ID id = ID.MONEY, int value = 0 ) {
		return Play.start( "Menu_Main", _ => CMN_SaveData.setData( id, value ) );
	}
}

public class MenuTests {
	static bool on( Player p, string name ) { return Play.active( p, name ); }

	// 起動からタイトルを経てメニューへ、クエストの窓が開いている
	[Fact]
	public void StartReachesMenuWithQuestWindow() {
		// Splash needs one second before btnScreen responds, and one more second to reach
		// Menu_Main.
		Player p = Play.start( "Splash", _ => CMN_SaveData.setData( ID.FLAG_PROGRESS, 1 ) );
		p.wait( 1 );
		p.tap( "btnScreen" );
		p.wait( 1 );
		Assert.Equal( "Menu_Main", p.scene );
		Assert.True( on( p, "objWindow_Quest" ) && on( p, "btnStage01" ) );
		Assert.False( on( p, "objWindow_Custom" ) || on( p, "objWindow_Etc" ) );
	}

	// 基準より横に広い画面（タブレット）では、縦いっぱいに基準の比率で映し、左右に同じ幅の帯を残す
	[Fact]
	public void AWiderScreenShowsTheMenuBetweenBarsAtTheSides() {
		try {
			// The screen size is set in the setup callback, so the camera sees 768×1024 when the
			// scene starts.
			Player p = Play.start( "Menu_Main", _ => { Screen.width = 768; Screen.height = 1024; } );
			Rect r = Camera.main.rect;
			// The viewport must keep the 720/1184 ratio (about 0.608). With the full height on a
			// 768×1024 screen, that gives r.width = 0.608 × 1024 / 768 ≈ 0.811.
			Assert.Equal( 720f / 1184f, r.width * 768f / ( r.height * 1024f ), 3 );
			// x * 2 + width == 1 means the bars on the left and right are equal, about 0.095 each
			// for a width of 0.811.
			Assert.Equal( 1f, r.x * 2f + r.width, 3 );
		}
		finally {
			// These values are written back even if an assertion fails, so the other tests run at
			// 720×1184.
			Screen.width = 720;
			Screen.height = 1184;
		}
	}

	// タブはそれぞれ自分の窓だけを出す
	[Fact]
	public void TabsShowTheirWindowAlone() {
		Player p = MenuScreen.start();
		// The order ends on Quest, which also shows that a tab can bring back the window it
		// replaced.
		foreach( string tab in new[] { "Custom", "Etc", "Quest" } ) {
			p.tap( "btnMainTab_" + tab );
			foreach( string w in new[] { "Quest", "Custom", "Etc" } ) {
				Assert.Equal( w == tab, on( p, "objWindow_" + w ) );
			}
		}
	}

	// ボタンと星は CLEAR_STAGE に従う
	[Fact]
	public void StageButtonsFollowClearStage() {
		Player p = MenuScreen.start( ID.CLEAR_STAGE, 4 );
		// CLEAR_STAGE 4 opens buttons 1 to 5, but only stages 1 to 4 have a star. The next stage
		// is open but not yet cleared.
		for( int i = 1; i <= 5; i++ ) {
			Assert.True( on( p, "btnStage0" + i ) );
			Assert.Equal( i <= 4, on( p, "btnStage0" + i + "/ClearStar" ) );
		}
		Assert.False( on( p, "btnStage06" ) );
		Assert.True( on( p, "btnEndless01" ) );
		// At this level, only the first two endless modes and no world switch are checked against.
		Assert.False( on( p, "btnEndless02" ) || on( p, "btnWorldChange" ) || on( p, "objWorldExtra" ) );
	}

	// ステージ９から世界の切り替えが出て、通常と追加の世界を入れ替える
	[Fact]
	public void WorldSwitchFromStage9() {
		Player p = MenuScreen.start( ID.CLEAR_STAGE, 9 );
		// At CLEAR_STAGE 9, the menu starts in the extra world, with stage 11 open but unstarred.
		Assert.True( on( p, "objWorldExtra" ) && on( p, "btnStage11" ) && on( p, "btnEndless03" ) );
		Assert.False( on( p, "objWorldNormal" ) || on( p, "btnStage11/ClearStar" ) || on( p, "btnStage12" ) || on( p, "btnEndless04" ) );
		Assert.Equal( "btnWorld_extra", Play.sprite( p, "btnWorldChange" ) );
		// Each tap of btnWorldChange swaps the two worlds and the button's sprite.
		p.tap( "btnWorldChange" );
		Assert.True( on( p, "objWorldNormal" ) && on( p, "btnStage09/ClearStar" ) );
		Assert.False( on( p, "objWorldExtra" ) );
		Assert.Equal( "btnWorld_normal", Play.sprite( p, "btnWorldChange" ) );
	}

	// エンドレスの最高スコアが数字で出る
	[Fact]
	public void EndlessBestScoreShowsAsDigits() {
		Player p = Play.start( "Menu_Main", _ => {
			CMN_SaveData.setData( ID.CLEAR_STAGE, 1 );
			CMN_SaveData.setData( ID.SCORE_ENDLESS01, 12345 );
		} );
		// The score digits are drawn on the first frame, so one frame is advanced before reading
		// them.
		p.frames( 1 );
		Assert.Equal( "12345", Play.digits( p, "clsScore_Endless01" ) );
	}

	// ステージを押すと選んだステージを覚え、開始音、0.8 秒後に Game_Load
	[Fact]
	public void StageTapLoadsGameWithTheStage() {
		Player p = MenuScreen.start( ID.CLEAR_STAGE, 2 );
		// CLEAR_STAGE 2 opens btnStage03.
		p.tap( "btnStage03" );
		AudioSource se = p.find( "audioSE" ).GetComponent<AudioSource>();
		Assert.True( se.isPlaying );
		Assert.Equal( "se_game_start", se.clip.name );
		// At 0.7 s the menu is still shown. Within 10 more frames (about 0.17 s) Game_Load must
		// follow, which puts the switch between 0.7 and about 0.87 s.
		p.wait( 0.7f );
		Assert.Equal( "Menu_Main", p.scene );
		for( int i = 0; i < 10 && p.scene == "Menu_Main"; i++ ) { p.frames( 1 ); }
		Assert.Equal( "Game_Load", p.scene );
		// The chosen stage is kept on objGlobal when the scene changes.
		Assert.Equal( GM_Global.STAGE.ST03, p.find( "objGlobal" ).GetComponent<GM_Global>().selectStage );
	}

	// その他の窓のタイトルボタンで Title_Load へ
	[Fact]
	public void TitleButtonLoadsTitle() {
		Player p = MenuScreen.start();
		p.tap( "btnMainTab_Etc" );
		p.tap( "btnTitle" );
		Assert.Equal( "Title_Load", p.scene );
	}

	// 戻るキーで終了の問い: いいえで続き、はいで終わる
	[Fact]
	public void BackKeyAsksToQuit() {
		Player p = MenuScreen.start();
		p.key( "escape" );
		Assert.Contains( "[dialog]", Play.output.ToString() );
		// Answering no closes the dialog, so the same key can ask again.
		p.answer( false );
		Assert.False( Engine.quit );
		p.key( "escape" );
		p.answer( true );
		Assert.True( Engine.quit );
	}
}
