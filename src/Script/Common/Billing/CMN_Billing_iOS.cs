/*
 * iOS counterpart of the Android billing class, built on the StoreKit plugin. init registers both
 * product ids, subscribes to init, restore and transaction events, then loads the store. Purchased
 * and restored transactions set the matching save flag and advance the store menu. restore asks
 * StoreKit to replay past purchases through that same transaction handler.
 */
using UnityEngine;

public class CMN_Billing_iOS {
	public const string GOLD_LUCK_DOLL = "com.welvovio.rangekiinfinity.goldluckdoll";
	public const string BONUS_GAME_BALL = "com.welvovio.rangekiinfinity.bonusgameball";
	
	private static bool _isInited = false;
	
	public void init() {
		if( _isInited ) {
			Menu_WindowEtc_Store.setNext();
			return;
		}
		
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(GOLD_LUCK_DOLL);
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(BONUS_GAME_BALL);
		
		IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
		IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
		IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;

		ISN_Singleton<IOSInAppPurchaseManager>.Instance.LoadStore();
	}
	
	private void OnStoreKitInitComplete( ISN_Result result ) {
		// Unsubscribes itself; because _isInited is static and set only on success, later init
		// calls skip setup.
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
		if( result.IsSucceeded ) {
			_isInited = true;
		}
		else {
			Menu_WindowEtc_Store.setError();
		}
	}
	
	private void OnRestoreComplete( IOSStoreKitRestoreResult res ) {
		if( res.IsSucceeded )  {
			Menu_WindowEtc_Store.setNext();
		}
		else {
			Menu_WindowEtc_Store.setError();
		}
	}
	
	private void OnTransactionComplete( IOSStoreKitResult res ) {
		switch ( res.State ) {
			case InAppPurchaseState.Purchased:
			case InAppPurchaseState.Restored:
				if( res.ProductIdentifier == GOLD_LUCK_DOLL ) {
					CMN_SaveData.setData( CMN_SaveData.SAVE_ID.ITEM_DOLL, 1 );
				}
				else if( res.ProductIdentifier == BONUS_GAME_BALL ) {
					CMN_SaveData.setData( CMN_SaveData.SAVE_ID.ITEM_BONUS_BALL, 1 );
				}
				Menu_WindowEtc_Store.setNext();
				break;
			// A deferred purchase calls neither next nor cancel, so the menu waits until a later
			// transaction event.
			case InAppPurchaseState.Deferred:
				// 購入中（ペアレンタルコントロール承認待ち）
				break;
			case InAppPurchaseState.Failed:
				// 失敗
				Menu_WindowEtc_Store.setCancel();
				break;
		}
	}
	
	public void purchase( string ProductID ) {
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.BuyProduct(ProductID);
	}
	
	public void consume( string ProductID ) {
		// 非消費型なので継続型のボタンアイテムみたいな感じの処理をしていない
	}
	
	public void restore() {
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
	}
}
