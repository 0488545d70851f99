/*
 * Drives the title and ending flow from a seeded save: progress 0 sends a screen touch to
 * Tutorial_Load and 1 to Menu_Load, while loading the menu with the given progress and clear
 * values opens an ending and raises progress by one.
 */
using Xunit;

public class TitleTests {
	// 初めてはチュートリアルへ、終わっていればメニューへ
	[Theory]
	[InlineData( 0, "Tutorial_Load" )]
	[InlineData( 1, "Menu_Load" )]
	public void ScreenTouchLeadsOn( int progress, string next ) {
		Player p = Play.start( "Splash", _ => CMN_SaveData.setData( CMN_SaveData.SAVE_ID.FLAG_PROGRESS, progress ) );
		p.frames( 3 );
		Assert.Equal( "Title_Main", p.scene );
		p.press( "btnScreen" );
		Assert.Equal( next, p.scene );
	}

	// クリアと進行のフラグでエンディングが流れ、終わりの後のタッチでメニューへ
	[Theory]
	[InlineData( 1, 9, "Ending00_Main", 2 )]
	[InlineData( 2, 19, "Ending01_Main", 3 )]
	public void EndingPlaysOnceThenTouchReturns( int progress, int clear, string ending, int after ) {
		Player p = Play.start( "Menu_Load", _ => {
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.FLAG_PROGRESS, progress );
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.CLEAR_STAGE, clear );
		} );
		p.frames( 1 );
		Assert.Equal( ending, p.scene );
		// Progress is already raised when the ending opens, e.g. 1 becomes 2.
		Assert.Equal( after, Play.save( CMN_SaveData.SAVE_ID.FLAG_PROGRESS ) );
		p.wait( 1 );
		Assert.NotNull( p.find( "pfLeafWhite(Clone)" ) );
		p.tap( "btnScreen" );
		// A tap one second in must not leave the ending; only a press after five more seconds
		// returns to the menu.
		Assert.Equal( ending, p.scene );
		p.wait( 5 );
		p.press( "btnScreen" );
		Assert.Equal( "Menu_Load", p.scene );
	}
}
