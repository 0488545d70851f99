/*
 * Tests the Custom window's level-ups. custom() seeds one level and the money, then opens the
 * Custom tab. Each button shows the price of the next level: it turns grey and stops taking taps
 * when the money is short, and it is hidden at the maximum level. A tap opens a window showing the
 * level before and after and the price. OK pays and saves the level and money, and Cancel changes
 * nothing.
 */
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;

// カスタムの窓: レベルアップ
public class MenuTestsCustom {
	/// <summary>
	/// The level save is written first and MONEY second, so with the default level ID.MONEY the
	/// money value wins.
	/// </summary>
	static Player custom( int money, ID level = ID.MONEY, int value = 0 ) {
		Player p = Play.start( "Menu_Main", _ => {
			CMN_SaveData.setData( level, value );
			CMN_SaveData.setData( ID.MONEY, money );
		} );
		p.tap( "btnMainTab_Custom" );
		return p;
	}

	// マネーと値段が出て、足りないボタンは灰色で押せず、最高レベルのボタンは消える
	[Fact]
	public void PricesShowAndGreyOrHide() {
		// Defense at 9 is the highest level, so its button is hidden. With 1200 money, offense at
		// 100 is affordable and combo at 3000 is not.
		Player p = custom( 1200, ID.KNIGHT_LEVEL_DEFENSE, 9 );
		Assert.Equal( "1200", Play.digits( p, "clsScoreMoney" ) );
		Assert.Equal( "100", Play.digits( p, "btnLevelup_Offense" ) );
		Assert.Equal( "btnLevelup", Play.sprite( p, "btnLevelup_Offense" ) );
		Assert.Equal( "3000", Play.digits( p, "btnLevelup_Combo" ) );
		Assert.Equal( "btnLevelup_gray", Play.sprite( p, "btnLevelup_Combo" ) );
		// The collider is disabled, so the tap that follows opens no window.
		Assert.False( p.find( "btnLevelup_Combo" ).GetComponent<BoxCollider2D>().enabled );
		p.tap( "btnLevelup_Combo" );
		Assert.False( Play.active( p, "windowLevelup" ) );
		Assert.False( Play.active( p, "btnLevelup_Defense" ) );
	}

	// 押すと前後のレベルと値段の窓、OK で払ってレベルとマネーを保存
	[Fact]
	public void LevelupOkPaysAndSaves() {
		Player p = custom( 1200 );
		p.tap( "btnLevelup_Offense" );
		Assert.Equal( "text_offense", Play.sprite( p, "windowLevelup/srText" ) );
		// The shown level is one more than the saved one: saved 0 shows lv1 and goes to lv2.
		Assert.Equal( "lv1", Play.sprite( p, "clsTextLevel10_Before" ) );
		Assert.Equal( "lv2", Play.sprite( p, "clsTextLevel10_After" ) );
		Assert.Equal( "100", Play.digits( p, "clsScore_Money" ) );
		p.tap( "btnOK" );
		Assert.False( Play.active( p, "windowLevelup" ) );
		Assert.Equal( 1, Play.save( ID.KNIGHT_LEVEL_OFFENSE ) );
		// Paying 100 from 1200 leaves 1100, which is saved and shown in the header.
		Assert.Equal( 1100, Play.save( ID.MONEY ) );
		Assert.Equal( "1100", Play.digits( p, "clsScoreMoney" ) );
		Assert.Equal( "lv2", Play.sprite( p, "textLevel_Offense" ) );
		// The next offense level costs 500.
		Assert.Equal( "500", Play.digits( p, "btnLevelup_Offense" ) );
	}

	// 開いた窓は下のボタンへのタッチを止める: キャラもタブも替わらず、OK は開いた時のレベルアップを払う
	[Fact]
	public void TheOpenWindowBlocksTheButtonsUnderIt() {
		// Offense saved at 3 shows lv4 and costs 3000, so OK leaves 5000 - 3000 = 2000.
		Player p = custom( 5000, ID.KNIGHT_LEVEL_OFFENSE, 3 );
		p.tap( "btnLevelup_Offense" );
		p.tap( "btnChara_Witch" );
		p.tap( "btnLevelup_AttackSpeed" );
		// A world position on the edge of the Quest tab, under the open window.
		p.tap( "-2.4 -5.7" );	// クエストのタブの下の端
		Assert.True( Play.active( p, "objWindow_Knight" ) );
		Assert.False( Play.active( p, "objWindow_Quest" ) );
		Assert.Equal( "lv4", Play.sprite( p, "clsTextLevel10_Before" ) );
		Assert.Equal( "3000", Play.digits( p, "clsScore_Money" ) );
		p.tap( "btnOK" );
		Assert.Equal( 4, Play.save( ID.KNIGHT_LEVEL_OFFENSE ) );
		Assert.Equal( 0, Play.save( ID.WITCH_LEVEL_ATTACK_SPEED ) );
		Assert.Equal( 2000, Play.save( ID.MONEY ) );
	}

	// キャンセルは何も変えない
	[Fact]
	public void LevelupCancelChangesNothing() {
		Player p = custom( 1200 );
		p.tap( "btnLevelup_AttackSpeed" );
		p.tap( "btnCancel" );
		Assert.False( Play.active( p, "windowLevelup" ) );
		Assert.Equal( 0, Play.save( ID.KNIGHT_LEVEL_ATTACK_SPEED ) );
		Assert.Equal( 1200, Play.save( ID.MONEY ) );
		Assert.Equal( "lv1", Play.sprite( p, "textLevel_AttackSpeed" ) );
	}

	// コンボは3段階の表記
	[Fact]
	public void ComboShowsThreeLevels() {
		// Witch combo saved at 1 shows lv2of3. Combo uses the three-step clsTextLevel03 labels
		// instead of clsTextLevel10.
		Player p = custom( 30000, ID.WITCH_LEVEL_COMBO, 1 );
		p.tap( "btnChara_Witch" );
		// The path picks the witch's combo button, since the knight's window has one with the same
		// name.
		p.tap( "objWindow_Witch/btnLevelup_Combo" );
		Assert.Equal( "lv2of3", Play.sprite( p, "clsTextLevel03_Before" ) );
		Assert.Equal( "lv3of3", Play.sprite( p, "clsTextLevel03_After" ) );
		Assert.False( Play.active( p, "clsTextLevel10_Before" ) );
		Assert.Equal( "30000", Play.digits( p, "clsScore_Money" ) );
	}
}
