// Stand-in for the Stan's Assets iOS billing plug-in (IOSInAppPurchaseManager). It answers on a
// later frame; nothing is ever paid here: a purchase answers Failed, and a restore finds only
// what a test's own call marked bought.
using System;
using System.Collections.Generic;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Result {
	public ISN_Result( bool succeeded ) { IsSucceeded = succeeded; }
	public bool IsSucceeded { get; }
}

public class IOSStoreKitRestoreResult : ISN_Result {
	public IOSStoreKitRestoreResult( bool succeeded ) : base( succeeded ) { }
}

public class IOSStoreKitResult : ISN_Result {
	public IOSStoreKitResult( string productIdentifier, InAppPurchaseState state ) : base( state != InAppPurchaseState.Failed ) {
		ProductIdentifier = productIdentifier;
		State = state;
	}
	public string ProductIdentifier { get; }
	public InAppPurchaseState State { get; }
}

public abstract class ISN_Singleton<T> where T : class, new() {
	static T _instance;
	public static T Instance { get { return _instance ??= new T(); } }
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager> {
	public const int ANSWER_FRAMES = 30;
	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;

	// テストだけが呼ぶ: 別の端末で買った商品、接続できないストア
	public static bool storeFails;
	readonly List<string> _products = new List<string>();
	readonly HashSet<string> _boughtElsewhere = new HashSet<string>();

	public void markBought( string productId ) { _boughtElsewhere.Add( productId ); }

	public void AddProductId( string productId ) { _products.Add( productId ); }

	public void LoadStore() {
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => OnStoreKitInitComplete?.Invoke( new ISN_Result( !storeFails ) ) );
	}

	public void BuyProduct( string productId ) {
		// Always reports Failed without showing any StoreKit payment sheet, where the plug-in asks
		// StoreKit and reports its outcome.
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => OnTransactionComplete?.Invoke( new IOSStoreKitResult( productId, InAppPurchaseState.Failed ) ) );
	}

	public void RestorePurchases() {
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => {
			if( !storeFails ) {
				foreach( string id in _products ) {
					if( _boughtElsewhere.Contains( id ) ) { OnTransactionComplete?.Invoke( new IOSStoreKitResult( id, InAppPurchaseState.Restored ) ); }
				}
			}
			OnRestoreComplete?.Invoke( new IOSStoreKitRestoreResult( !storeFails ) );
		} );
	}
}
