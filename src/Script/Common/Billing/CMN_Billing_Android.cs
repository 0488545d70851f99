/*
 * Connects to the Android in-app billing plugin and records bought items in save data. init
 * registers both products, subscribes to purchase and consume events, and loads the store. When
 * setup finishes, product details are requested, and the static _isInited is set only after both
 * steps succeed. After that, init just advances the store menu with setNext. A successful purchase
 * sets the ITEM_DOLL or ITEM_BONUS_BALL flag and calls setNext, while failures call setCancel or
 * setError on Menu_WindowEtc_Store.
 */
using UnityEngine;

public class CMN_Billing_Android {
	public const string GOLD_LUCK_DOLL = "gold_luck_doll";
	public const string BONUS_GAME_BALL = "bonus_game_ball";

	public void init() {
		// _isInited is static, so every instance sees the store as ready once one setup has
		// finished.
		if( _isInited ) {
			Menu_WindowEtc_Store.setNext();
			return;
		}

		SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(GOLD_LUCK_DOLL);
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.AddProduct(BONUS_GAME_BALL);

		// These two handlers stay subscribed; only the setup and product-detail handlers remove
		// themselves.
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed  += OnProductConsumed;
		
		//Event is fired when In-App Purchasing service initialization is compleare
 		//if resutl.isSuccess == true all data of the store is loeaded
 		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
		//Loading Store
		//Use this method to load store data before making a purchase
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
	}

	public void purchase( string SKU ) {
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(SKU);
	}

	public void consume( string SKU ) {
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU);
	}

	public void restore() {
		// 購入済みならセーブデータ上にあるかチェックする
		if( SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased( GOLD_LUCK_DOLL ) ) {
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.ITEM_DOLL, 1 );
		}
		if( SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased( BONUS_GAME_BALL ) ) {
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.ITEM_BONUS_BALL, 1 );
		}
		// 購入処理はIAP上でやってる
		Menu_WindowEtc_Store.setNext();
	}
	
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// 購入済みの商品ごとの処理
		switch( purchase.SKU ) {
			case GOLD_LUCK_DOLL:
				CMN_SaveData.setData( CMN_SaveData.SAVE_ID.ITEM_DOLL, 1 );
				break;
			case BONUS_GAME_BALL:
				CMN_SaveData.setData( CMN_SaveData.SAVE_ID.ITEM_BONUS_BALL, 1 );
				break;
		}
		Menu_WindowEtc_Store.setNext();
	}
	
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		// 消費済みの商品ごとの処理
		switch( purchase.SKU ) {
			case GOLD_LUCK_DOLL:    break;
			case BONUS_GAME_BALL:   break;
		}
		// 現在の処理は何も無い
	}
	
	
	
	//--------------------------------------
	//  EVENTS
	//--------------------------------------
	private static void OnBillingConnected( BillingResult result ) {
		// Removing itself makes this handler run once per subscription.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if( result.isSuccess ) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
			// Event is fired when all products data retrived and stored in Inventory class
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
		} else {
			Menu_WindowEtc_Store.setError();
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}
	
	static void OnRetriveProductsFinised( BillingResult result ) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
		
		if(result.isSuccess) {
			// Set only after product details load, so init's early return happens only once the
			// inventory that restore reads is available.
			_isInited = true;
		} else {
			Menu_WindowEtc_Store.setError();
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}
	
	static void OnProductPurchased( BillingResult result ) {
		if(result.isSuccess) {
			OnProcessingPurchasedProduct( result.purchase );
		} else {
			// 購入完了していない時の処理
			Menu_WindowEtc_Store.setCancel();
		}
	}
	
	static void OnProductConsumed( BillingResult result ) {
		if(result.isSuccess) {
			OnProcessingConsumeProduct( result.purchase );
		} else {
			// 消費に失敗した時の処理
			Menu_WindowEtc_Store.setCancel();
		}
	}

	private static bool _isInited = false;
}
