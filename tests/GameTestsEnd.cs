// The game scene's jobs: the result, the pause, the layout option and the boss to the stage clear.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;
using static GameScreen;
using static Play;

public class GameTestsEnd {
	// 結果: スコア、ハイスコア、撃破数、お金（人形で 4 倍）。保存して、終了でメニューへ
	[Fact]
	public void TheResultShowsAndSavesAndEndReturnsToTheMenu() {
		// The saved high score of 99999 is out of reach in one short run, so the record must stay.
		// The 1000 starting money makes the saved total checkable.
		Player p = playing( ( ID.ITEM_DOLL, 1 ), ( ID.SCORE_ST01, 99999 ), ( ID.MONEY, 1000 ) );
		// 動かずにいると敵に当たって倒れ、結果へ
		Assert.True( until( p, () => on( p, "clsResultWindow" ), 30f ) );
		// These are the header counters, read at the moment the result opens. The result window
		// must match them.
		string score = digits( p, "clsScorePoint" ), kill = digits( p, "clsScoreKill" ), money = digits( p, "clsScoreMoney" );
		Assert.True( int.Parse( money ) > 0 );
		Assert.Equal( score, digits( p, "clsResultWindow/clsScore" ) );
		Assert.Equal( "99999", digits( p, "clsHighScore" ) );
		Assert.False( on( p, "objHighScore" ) );
		Assert.Equal( kill, digits( p, "clsKill" ) );
		// The doll multiplies the money, so a run that picked up 12 shows 48 here.
		Assert.Equal( ( int.Parse( money ) * 4 ).ToString(), digits( p, "clsMoney" ) );
		Assert.True( on( p, "objDoll" ) );
		// The saved money is the old 1000 plus the multiplied amount, not the header amount.
		Assert.Equal( 1000 + int.Parse( money ) * 4, Play.save( ID.MONEY ) );
		Assert.Equal( 99999, Play.save( ID.SCORE_ST01 ) );
		Assert.Equal( int.Parse( kill ), Play.save( ID.KILL_ST01 ) );
		// A death result leaves AD_COUNT at 1.
		Assert.Equal( 1, Play.save( ID.AD_COUNT ) );
		Assert.Contains( "[analytics] Play Result StageName=NormalQuest01, StageClear=False, Score=" + score, Play.output.ToString() );
		p.tap( "btnEnd" );
		// btnEnd goes through Menu_Load first and reaches Menu_Main two frames later.
		Assert.Equal( "Menu_Load", p.scene );
		p.frames( 2 );
		Assert.Equal( "Menu_Main", p.scene );
		Assert.Empty( Engine.errors );
	}

	// 前の記録を超えると新記録の印が出て記録が変わる。お金は最大値で止まる
	[Fact]
	public void ANewHighScoreShowsTheRecordMarkAndMoneyStopsAtItsMaximum() {
		// With one below the maximum, any gain above 1 would pass MONEY_MAX, so the saved value
		// shows the cap.
		Player p = playing( ( ID.SCORE_ST01, 1 ), ( ID.MONEY, GM_GameManager.MONEY_MAX - 1 ) );
		Assert.True( until( p, () => on( p, "clsResultWindow" ), 30f ) );
		int score = int.Parse( digits( p, "clsScorePoint" ) );
		// Both values must exceed 1, or the record and the cap would not be tested.
		Assert.True( score > 1 && int.Parse( digits( p, "clsScoreMoney" ) ) > 1 );
		Assert.True( on( p, "objHighScore" ) );
		// A new record shows objHighScore and hides clsHighScore, the opposite of the earlier
		// test.
		Assert.False( on( p, "clsHighScore" ) );
		Assert.Equal( score, Play.save( ID.SCORE_ST01 ) );
		Assert.Equal( GM_GameManager.MONEY_MAX, Play.save( ID.MONEY ) );
		Assert.Empty( Engine.errors );
	}

	// ポーズで時間が止まって窓が開き、再開で続き、タイトルで広告なしの結果へ
	[Fact]
	public void PauseStopsTimeAndTitleEndsToTheResultWithoutAnAd() {
		Player p = playing();
		p.tap( "btnPause" );
		// Pausing sets Unity's time scale to zero, so time-scaled movement stops.
		Assert.Equal( 0f, Time.timeScale );
		Assert.True( on( p, "clsPauseWindow" ) );
		Vector3 slime = pos( p, "pfEnemySlime00(Clone)" );
		p.wait( 1 );
		// A second of wall time passes, but the slime has not moved at all.
		Assert.Equal( slime, pos( p, "pfEnemySlime00(Clone)" ) );
		p.tap( "btnResume" );
		Assert.Equal( 1f, Time.timeScale );
		Assert.False( on( p, "clsPauseWindow" ) );
		// Two frames after resuming are enough to see the slime move again.
		p.frames( 2 );
		Assert.NotEqual( slime, pos( p, "pfEnemySlime00(Clone)" ) );
		p.tap( "btnPause" );
		// Title from the pause window opens the result window rather than leaving the scene. This
		// result offers no btnPlayCM and creates no ad object.
		p.tap( "btnTitle" );
		Assert.True( on( p, "clsResultWindow" ) );
		Assert.False( on( p, "btnPlayCM" ) );
		Assert.Null( p.find( "pfUnityAds(Clone)" ) );
		Assert.Empty( Engine.errors );
	}

	// ポーズを押したフレームに拾ったお金も、見出しと結果で同じ
	[Fact]
	public void ACoinTakenOnThePauseFrameCountsInTheHeaderAndTheResult() {
		Player p = playing();
		Vector3 knight = pos( p, KNIGHT );
		// The coin is dropped on the knight's own position, so it is taken on the same frame as
		// the pause tap.
		p.find( "objItem" ).GetComponent<GM_ItemManager>().addItem( GM_ItemManager.KIND.MONEY_0050, knight.x, knight.y, 0, 0, false );
		p.tap( "btnPause" );
		p.tap( "btnTitle" );
		// The header and the result both count the 50.
		Assert.Equal( "50", digits( p, "clsScoreMoney" ) );
		Assert.Equal( "50", digits( p, "clsMoney" ) );
		Assert.Empty( Engine.errors );
	}

	// 操作設定 B では HP/SP の窓と二つのボタンが左右逆
	[Fact]
	public void LayoutBMirrorsTheStatusWindowAndTheButtons() {
		// Only game() is used, so the mirrored positions are read before the characters have
		// risen.
		Player p = game( 1, ( ID.OPTION_BTN_LAYOUT, 1 ) );
		Assert.Equal( 1.5f, pos( p, "State_HP&SPGauge" ).x, 2 );
		Assert.Equal( -1.2f, pos( p, "BtnAttackSP" ).x, 2 );
		Assert.Equal( -2.7f, pos( p, "BtnCharaChange" ).x, 2 );
		// Waiting 1.6 s lets the characters settle before the change is tapped.
		p.wait( 1.6f );
		p.tap( "btnCharaChange" );
		p.wait( 0.5f );
		// With the witch in front at -2.8, the change button still works in layout B.
		Assert.Equal( -2.8f, pos( p, WITCH ).y, 2 );
		Assert.Empty( Engine.errors );
	}

	// 警告、ボスと HP ゲージ、倒すとクリアの窓、結果。初めてのクリアで CLEAR_STAGE が上がる
	[Fact]
	public void TheBossFightEndsTheStageWithClearThenResult() {
		// 鍛えた二人（攻撃と防御が最高）と自動攻撃
		Player p = playing( ( ID.KNIGHT_LEVEL_OFFENSE, 9 ), ( ID.KNIGHT_LEVEL_DEFENSE, 9 ),
			( ID.WITCH_LEVEL_OFFENSE, 9 ), ( ID.WITCH_LEVEL_DEFENSE, 9 ), ( ID.OPTION_AUTO_ATTACK, 1 ) );
		// A stage 1 run lasts up to 80 s before the boss warning appears.
		Assert.True( until( p, () => on( p, "clsWarningWindow" ), 80f ) );
		// The boss HP gauge is hidden during the warning and appears within 3 s.
		Assert.False( on( p, "BossStatus/objGaugeHP" ) );
		Assert.True( until( p, () => on( p, "BossStatus/objGaugeHP" ), 3f ) );
		Assert.NotNull( p.find( "pfBossSerpent00(Clone)" ) );
		// ボスの下へ
		p.press( "0 -2" );
		p.frames( 10 );
		p.drag( 0, 2.5f );
		p.release();
		// objGaugeHP_Gauge is the scaled bar inside the boss gauge, so its scale falls below 1
		// after the first hits.
		Assert.True( until( p, () => gauge( p, "objGaugeHP_Gauge" ) < 1f, 3f ) );
		Assert.True( until( p, () => on( p, "objClearWindow" ), 60f ) );
		Assert.False( on( p, "BossStatus/objGaugeHP" ) );
		// CLEAR_STAGE is still 0 while the clear window shows, so the clear is saved later.
		Assert.Equal( 0, Play.save( ID.CLEAR_STAGE ) );
		// The result must not open before 4.9 s and must open by 5.1 s, about 5 s after the clear
		// window.
		p.wait( 4.9f );
		Assert.False( on( p, "clsResultWindow" ) );
		Assert.True( until( p, () => on( p, "clsResultWindow" ), 0.2f ) );
		Assert.False( on( p, "objClearWindow" ) );
		// The first clear of stage 1 raises CLEAR_STAGE from 0 to 1, and this result also logs
		// FirstTimeClear.
		Assert.Equal( 1, Play.save( ID.CLEAR_STAGE ) );
		Assert.Contains( "[analytics] FirstTimeClear StageName=NormalQuest01", Play.output.ToString() );
		Assert.Empty( Engine.errors );
	}
}
