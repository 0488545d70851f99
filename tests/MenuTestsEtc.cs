/*
 * Tests the Etc window: options, help and the store. The constructor clears the store's static
 * state by reflection. xUnit builds a new class instance for each test, so every test starts from
 * a store that has not yet connected. etc() opens the tab and store() opens the store from it.
 * Store tests wait 1.1 s where they need the connection to have answered.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;

// その他の窓: オプション、ヘルプ、ストア
public class MenuTestsEtc {
	// ストアの静的な状態（接続済み、買った商品）はアプリの起動ごとに新しい: 各テストを起動し直した状態から
	public MenuTestsEtc() {
		// These private static fields are looked up by name, so the strings must match the field
		// names exactly.
		typeof( CMN_Billing_Android ).GetField( "_isInited", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, false );
		// Setting the singleton's _instance to null makes the next Instance access create a fresh
		// manager with nothing bought.
		typeof( SA_Singleton<AndroidInAppPurchaseManager> ).GetField( "_instance", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, null );
	}

	static Player etc() {
		Player p = Play.start( "Menu_Main" );
		p.tap( "btnMainTab_Etc" );
		return p;
	}

	static Player store() {
		Player p = etc();
		p.tap( "btnStore" );
		return p;
	}

	// レイアウトと自動攻撃: キャンセルは保存のまま、決定で両方を保存
	[Fact]
	public void OptionEnterSavesCancelKeeps() {
		Player p = etc();
		p.tap( "btnOption" );
		p.tap( "btnLayoutB" );
		p.tap( "btnAutoAttackOn" );
		p.tap( "btnCancel" );
		Assert.False( Play.active( p, "clsWindowOption" ) );
		// A sum of 0 shows that both options are still 0 after Cancel.
		Assert.Equal( 0, Play.save( ID.OPTION_BTN_LAYOUT ) + Play.save( ID.OPTION_AUTO_ATTACK ) );
		p.tap( "btnOption" );
		// Reopening shows the saved layout A, not the B that was tapped before Cancel.
		Assert.Equal( "btnLayoutA_on", Play.sprite( p, "btnLayoutA" ) );
		p.tap( "btnLayoutB" );
		p.tap( "btnAutoAttackOn" );
		p.tap( "btnEnter" );
		Assert.Equal( 1, Play.save( ID.OPTION_BTN_LAYOUT ) );
		Assert.Equal( 1, Play.save( ID.OPTION_AUTO_ATTACK ) );
		p.tap( "btnOption" );
		Assert.Equal( "btnLayoutB_on", Play.sprite( p, "btnLayoutB" ) );
		Assert.Equal( "btnAutoAttackOn_on", Play.sprite( p, "btnAutoAttackOn" ) );
	}

	// ヘルプが開いて閉じる
	[Fact]
	public void HelpOpensAndCloses() {
		Player p = etc();
		p.tap( "btnHelp" );
		Assert.True( Play.active( p, "clsWindowHelp" ) );
		p.tap( "btnEnter" );
		Assert.False( Play.active( p, "clsWindowHelp" ) );
	}

	// ストアは後のフレームで接続する
	[Fact]
	public void StoreConnectsOnALaterFrame() {
		Player p = store();
		// The connection is not logged in the same frame as opening the store.
		Assert.DoesNotContain( "Connection Responce", Play.output.ToString() );
		p.wait( 1.1f );
		Assert.Contains( "Connection Responce: 0 OK", Play.output.ToString() );
	}

	// 復元は何も見つけず、復元完了の窓、閉じてストアへ
	[Fact]
	public void RestoreFindsNothing() {
		Player p = store();
		p.wait( 1.1f );
		p.tap( "btnRestore" );
		// One frame lets the restore answer open its window.
		p.frames( 1 );
		Assert.True( Play.active( p, "windowRestoreComplete" ) );
		p.tap( "btnEnter" );
		Assert.False( Play.active( p, "windowRestoreComplete" ) );
		Assert.Equal( 0, Play.save( ID.ITEM_DOLL ) + Play.save( ID.ITEM_BONUS_BALL ) );
	}

	// 人形: OK で接続中、ストアは未払いと答え、ストアへ戻り何も保存しない
	[Fact]
	public void DollPurchaseAnsweredUnpaid() {
		Player p = store();
		p.tap( "btnDoll" );
		p.tap( "btnOK" );
		Assert.True( Play.active( p, "windowConnect" ) );
		// After 0.6 s the unpaid answer has closed every doll window and left the store open.
		p.wait( 0.6f );
		Assert.False( Play.active( p, "windowConnect" ) || Play.active( p, "windowDoll" ) || Play.active( p, "windowDollComplete" ) );
		Assert.True( Play.active( p, "btnDoll" ) );
		Assert.Equal( 0, Play.save( ID.ITEM_DOLL ) );
	}

	// キャンセルで問いが閉じ、ストアへ戻る
	[Fact]
	public void CancelClosesTheQuestion() {
		Player p = store();
		p.tap( "btnBGBall" );
		Assert.True( Play.active( p, "windowBGBall" ) );
		p.tap( "btnCancel" );
		Assert.False( Play.active( p, "windowBGBall" ) );
		p.tap( "btnDoll" );
		Assert.True( Play.active( p, "windowDoll" ) );
	}

	// 買った商品（別の端末で）は復元の後、ボタンが灰色で押せない
	[Fact]
	public void BoughtProductGreysItsButton() {
		// The product is marked as bought before the store opens, so the restore finds it and
		// saves ITEM_DOLL.
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.markBought( CMN_Billing_Android.GOLD_LUCK_DOLL );
		Player p = store();
		p.wait( 1.1f );
		p.tap( "btnRestore" );
		p.frames( 1 );
		p.tap( "btnEnter" );
		Assert.Equal( 1, Play.save( ID.ITEM_DOLL ) );
		GameObject doll = p.find( "btnDoll" );
		// A bought product's button is tinted to red 0.5 and its collider is disabled, so tapping
		// it opens nothing.
		Assert.Equal( 0.5f, doll.GetComponent<SpriteRenderer>().color.r );
		Assert.False( doll.GetComponent<BoxCollider2D>().enabled );
		p.tap( "btnDoll" );
		Assert.False( Play.active( p, "windowDoll" ) );
	}

	// 接続できないストアはエラーの窓を出す
	[Fact]
	public void FailingStoreShowsError() {
		Player p = etc();
		// The flag is set before the store opens, so the connection started by btnStore fails.
		AndroidInAppPurchaseManager.storeFails = true;
		p.tap( "btnStore" );
		p.tap( "btnDoll" );
		p.tap( "btnOK" );
		p.wait( 0.5f );
		Assert.True( Play.active( p, "windowError" ) );
		p.tap( "btnEnter" );
		Assert.False( Play.active( p, "windowError" ) );
		Assert.True( Play.active( p, "btnDoll" ) );
	}

	// iOS のストアも同じく未払いと答える（ゲームは使わないので直接）: 人形の接続中、先に届く iOS の答えでストアへ戻る
	[Fact]
	public void IOSBillingAnswersUnpaid() {
		Player p = store();
		CMN_Billing_iOS ios = new CMN_Billing_iOS();
		ios.init();
		p.tap( "btnDoll" );
		// The iOS purchase starts before OK, so its unpaid answer is already on the way while the
		// connect window shows.
		ios.purchase( CMN_Billing_iOS.GOLD_LUCK_DOLL );
		p.tap( "btnOK" );
		Assert.True( Play.active( p, "windowConnect" ) );
		// Two frames before ANSWER_FRAMES runs out, the connect window has already closed and the
		// store is shown again.
		p.frames( IOSInAppPurchaseManager.ANSWER_FRAMES - 2 );
		Assert.False( Play.active( p, "windowConnect" ) || Play.active( p, "windowDollComplete" ) );
		Assert.True( Play.active( p, "btnDoll" ) );
		Assert.Equal( 0, Play.save( ID.ITEM_DOLL ) );
	}
}
