// Stand-in for the Stan's Assets Android plug-ins: the native dialog (AndroidDialog) and Google
// Play billing (AndroidInAppPurchaseManager). Each answers on a later frame, as the real ones do.
// Nothing is ever paid here: a purchase answers unpaid; only a test's own call may mark a product
// bought (as if bought on another device) or make the store fail.
using System;
using System.Collections.Generic;

public enum AndroidDialogResult { YES, NO, CLOSED }

public class BaseAndroidPopup {
	public event Action<AndroidDialogResult> ActionComplete;
	internal void complete( AndroidDialogResult result ) { ActionComplete?.Invoke( result ); }
}

public class AndroidDialog : BaseAndroidPopup {
	// 答えを待っているダイアログ
	public static AndroidDialog current { get; private set; }

	public static AndroidDialog Create( string title, string message, string yes, string no ) {
		// Nothing is drawn: the message only goes to the host's output and the dialog waits in
		// current for answer, whereas the plug-in shows a native Android dialog.
		UnityEngine.Engine.print( "[dialog] " + message + " (" + yes + "/" + no + ")" );
		return current = new AndroidDialog();
	}

	// ホストが利用者の答えを伝える
	public static void answer( bool yes ) {
		AndroidDialog dialog = current;
		current = null;
		dialog?.complete( yes ? AndroidDialogResult.YES : AndroidDialogResult.NO );
	}
}

public abstract class SA_Singleton<T> where T : class, new() {
	static T _instance;
	public static T Instance { get { return _instance ??= new T(); } }
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class BillingResult {
	public const int OK = 0, USER_CANCELED = 1, ERROR = 6, ITEM_NOT_OWNED = 8;
	public BillingResult( int response, string message, GooglePurchaseTemplate purchase = null ) {
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}
	public int response { get; }
	public string message { get; }
	public bool isSuccess { get { return response == OK; } }
	public GooglePurchaseTemplate purchase { get; }
}

public class AndroidInventory {
	internal readonly HashSet<string> purchased = new HashSet<string>();
	public bool IsProductPurchased( string SKU ) { return purchased.Contains( SKU ); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public const int ANSWER_FRAMES = 30;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	// テストだけが呼ぶ: 別の端末で買った商品、接続できないストア
	public static bool storeFails;
	readonly HashSet<string> _products = new HashSet<string>();
	readonly HashSet<string> _boughtElsewhere = new HashSet<string>();

	public AndroidInventory Inventory { get; } = new AndroidInventory();

	public void markBought( string SKU ) { _boughtElsewhere.Add( SKU ); }

	public void AddProduct( string SKU ) { _products.Add( SKU ); }

	BillingResult connection() {
		return storeFails ? new BillingResult( BillingResult.ERROR, "Billing service unavailable" ) : new BillingResult( BillingResult.OK, "OK" );
	}

	public void LoadStore() {
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => ActionBillingSetupFinished?.Invoke( connection() ) );
	}

	public void RetrieveProducDetails() {
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => {
			if( !storeFails ) {
				foreach( string sku in _products ) {
					if( _boughtElsewhere.Contains( sku ) ) { Inventory.purchased.Add( sku ); }
				}
			}
			ActionRetrieveProducsFinished?.Invoke( connection() );
		} );
	}

	public void Purchase( string SKU ) {
		// Every purchase reports USER_CANCELED with its SKU, where the plug-in opens Google Play's
		// purchase flow and reports what happened there.
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => ActionProductPurchased?.Invoke(
			new BillingResult( BillingResult.USER_CANCELED, "unpaid", new GooglePurchaseTemplate { SKU = SKU } ) ) );
	}

	public void Consume( string SKU ) {
		UnityEngine.Engine.schedule( ANSWER_FRAMES, () => {
			bool owned = Inventory.purchased.Remove( SKU );
			ActionProductConsumed?.Invoke( new BillingResult( owned ? BillingResult.OK : BillingResult.ITEM_NOT_OWNED, owned ? "consumed" : "not owned", new GooglePurchaseTemplate { SKU = SKU } ) );
		} );
	}
}
