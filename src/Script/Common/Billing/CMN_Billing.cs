/*
 * Platform-neutral front for in-app purchases. It maps each ITEM to its product id string and
 * forwards purchase, consume and restore to the Android billing class, so init must be called
 * first.
 */
using UnityEngine;

public class CMN_Billing {
	private CMN_Billing_Android _insBillingAndroid;

	// 商品リスト


	public enum ITEM {
		GOLD_LUCK_DOLL,    // ゴールドの招き猫（のお人形）
		BONUS_GAME_BALL,   // ボーナスゲーム抽選で白を追加
	};
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// 初期化
	public void init() {
		_insBillingAndroid = new CMN_Billing_Android();
		_insBillingAndroid.init();
	}
	
	// 購入
	public void purchase( ITEM item_id ) {
		string product_id = getItemName( item_id );
		_insBillingAndroid.purchase( product_id );
	}
	
	// 消費
	public void consume( ITEM item_id ) {
		string product_id = getItemName( item_id );
		_insBillingAndroid.consume( product_id );
	}
	
	// 前回起動時に購入した商品情報の復元
	public void restore() {
		_insBillingAndroid.restore();
	}
	
	// ----- その他 -----
	// 商品情報
	private string getItemName( ITEM item_id ) {
		// These ids match the constants in CMN_Billing_Android, so the two must change together.
		switch( item_id ) {
			case ITEM.GOLD_LUCK_DOLL:	return "gold_luck_doll";
			case ITEM.BONUS_GAME_BALL:	return "bonus_game_ball";
		}
		return string.Empty;
	}
}
