/*
 * Drives a store screen as a per-frame state machine: open resets the buttons and sub-windows and
 * greys out items already recorded as bought, then update dispatches on _state to one handler per
 * screen. Restore and the two purchases enter CONNECT, store the state to show next in _stateNext,
 * and hand the request to CMN_Billing. The static setNext, setCancel and setError later raise
 * _flgNext, and update_Connect then moves to the stored state. Completion windows reopen the store
 * through open so the purchase checks run again, while cancel and error only return to NONE.
 */
using UnityEngine;

// ストア画面
public class Menu_WindowEtc_Store : MonoBehaviour
{
	public CMN_Button _btnClose;					// 閉じるボタン
	public CMN_Button _btnRestore;					// 復元ボタン
	public CMN_Button _btnDoll;						// 合わせ人形ボタン
	public CMN_Button _btnBGBall;					// ボーナスボールボタン
	public CMN_Button _btnDebugConsumeA;			// デバッグ消費ボタン
	public CMN_Button _btnDebugConsumeB;			// デバッグ消費ボタン
	public GameObject _windowConnect;				// 接続中ウィンドウ
	public CMN_WindowOkCancel _windowDoll;			// 合わせ人形ウィンドウ
	public CMN_WindowOkCancel _windowBGBall;		// ボーナスボールウィンドウ
	public CMN_WindowEnter _windowRestoreComplete;	// 復元完了ウィンドウ
	public CMN_WindowEnter _windowDollComplete;		// 合わせ人形完了ウィンドウ
	public CMN_WindowEnter _windowBGBallComplete;	// ボーナスボール完了ウィンドウ
	public CMN_WindowEnter _windowError;			// エラーウィンドウ

	/// <summary>
	/// Current screen state read by update; only the NONE handler can report that the store closed.
	/// </summary>
	private STATE _state;
	public enum STATE
	{
		NONE,
		CONNECT,
		RESTORE_COMPLETE,
		DOLL,
		DOLL_COMPLETE,
		BG_BALL,
		BG_BALL_COMPLETE,
		ERROR,
	}

	// 切り替え用
	private static STATE _stateNext;
	private static bool _flgNext;

	// クラス
	private CMN_Billing _clsBilling;


	/// <summary>
	/// Hides the screen and clears the pending-result flags. It must run before open, because open
	/// calls _clsBilling.init and that object is created only here.
	/// </summary>
	public void init()
	{
		gameObject.SetActive( false );	// ウィンドウ自体はコード側から制御

		_state = STATE.NONE;
		_stateNext = STATE.NONE;
		_flgNext = false;

		_clsBilling = new CMN_Billing();
	}
	public void open()
	{
		this.gameObject.SetActive( true );

		_state = STATE.NONE;

		// ボタンOff
		_btnClose.setButtonOff();
		_btnRestore.setButtonOff();
		_btnDoll.setButtonOff();
		_btnBGBall.setButtonOff();

		// ウィンドウ閉じる
		_windowConnect.SetActive( false );
		_windowRestoreComplete.init();
		_windowDoll.init();
		_windowBGBall.init();
		_windowDollComplete.init();
		_windowBGBallComplete.init();
		_windowError.init();

		// アイテム購入済みチェック
		int itemDoll = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.ITEM_DOLL );
		// Any nonzero saved value counts as bought: the button is dimmed to half brightness and
		// its collider is disabled, so checkTouch_Single cannot register presses on it.
		if( itemDoll != 0 )
		{
			_btnDoll.setColor( 0.5f, 0.5f, 0.5f );
			_btnDoll.GetComponent<BoxCollider2D>().enabled = false;
		}
		int itemBGBall = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.ITEM_BONUS_BALL );
		if( itemBGBall != 0 )
		{
			_btnBGBall.setColor( 0.5f, 0.5f, 0.5f );
			_btnBGBall.GetComponent<BoxCollider2D>().enabled = false;
		}

		_clsBilling.init();
	}

	/// <summary>
	/// Returns true only on the frame the close button is released in NONE; every other state
	/// returns false, so the caller keeps the store running.
	/// </summary>
	public bool update()
	{
		switch( _state )
		{
		case STATE.NONE:			return update_None();
		case STATE.CONNECT:			update_Connect();			break;
		case STATE.RESTORE_COMPLETE:update_RestoreComplete();	break;
		case STATE.DOLL:			update_Doll();				break;
		case STATE.DOLL_COMPLETE:	update_DollComplete();		break;
		case STATE.BG_BALL:			update_BGBall();			break;
		case STATE.BG_BALL_COMPLETE:update_BGBallComplete();	break;
		case STATE.ERROR:			update_Error();				break;
		}
		return false;
	}

	// 更新
	public bool update_None()
	{
		// 閉じるボタン
		CMN_Touch.TOUCH_STATE btnClose = _btnClose.checkTouch_Single();
		if( btnClose == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_btnClose.setButtonOn();
		}
		else if( btnClose == CMN_Touch.TOUCH_STATE.END )
		{
			// Close acts on release (END), not on press, and hides the object before returning
			// true.
			_btnClose.setButtonOff();
			gameObject.SetActive( false );
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			return true;
		}
		// 復元ボタン
		CMN_Touch.TOUCH_STATE btnRestore = _btnRestore.checkTouch_Single();
		if( btnRestore == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_btnRestore.setButtonOn();
		}
		else if( btnRestore == CMN_Touch.TOUCH_STATE.END )
		{
			_btnRestore.setButtonOff();
			// _flgNext is cleared before the request so a result left from an earlier request
			// cannot end this wait; _stateNext holds RESTORE_COMPLETE unless a callback overwrites
			// it.
			_flgNext = false;
			_state = STATE.CONNECT;
			_stateNext = STATE.RESTORE_COMPLETE;
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			_windowConnect.SetActive( true );
			_clsBilling.restore();
		}
		// 合わせ人形ボタン
		CMN_Touch.TOUCH_STATE btnDoll = _btnDoll.checkTouch_Single();
		// The doll and bonus-ball buttons react on press (BEGAN) and only open a confirm window;
		// no billing call happens until OK.
		if( btnDoll == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_state = STATE.DOLL;
			_windowDoll.open();
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
		// ボーナスボールボタン
		CMN_Touch.TOUCH_STATE btnBGBall = _btnBGBall.checkTouch_Single();
		if( btnBGBall == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_state = STATE.BG_BALL;
			_windowBGBall.open();
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}

		return false;
	}

	// 接続中ウィンドウ
	public void update_Connect()
	{
		// Waits in CONNECT until a static callback sets _flgNext; the flag is consumed here, so
		// one callback advances exactly one transition.
		if( _flgNext == false )	return;
		_flgNext = false;

		// setNext leaves _stateNext as the requester stored it, so success goes to the matching
		// completion window; setCancel and setError overwrite it with NONE or ERROR.
		_state = _stateNext;

		switch( _state )
		{
		case STATE.RESTORE_COMPLETE:	_windowRestoreComplete.open();	break;
		case STATE.DOLL_COMPLETE:		_windowDollComplete.open();		break;
		case STATE.BG_BALL_COMPLETE:	_windowBGBallComplete.open();	break;
		case STATE.ERROR:				_windowError.open();			break;
		case STATE.NONE:		break;	// キャンセルはここに通るので特別にエラー扱いはしない
		}
		_windowConnect.SetActive( false );
	}

	// 復元完了ウィンドウ
	public void update_RestoreComplete()
	{
		if( _windowRestoreComplete.update() == true )
		{
			// Calling open rather than setting NONE re-reads the save data, so an item just bought
			// is greyed out when the list reappears.
			open();
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
	}

	// 合わせ人形ウィンドウ
	public void update_Doll()
	{
		CMN_WindowOkCancel.BUTTON btn = _windowDoll.update();
		if( btn == CMN_WindowOkCancel.BUTTON.CANCEL )
		{
			_state = STATE.NONE;
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
		else if( btn == CMN_WindowOkCancel.BUTTON.OK )
		{
			// OK starts the purchase the same way as restore: clear the flag, enter CONNECT with
			// DOLL_COMPLETE pending, show the connecting window, then call purchase.
			_flgNext = false;
			_state = STATE.CONNECT;
			_stateNext = STATE.DOLL_COMPLETE;
			_windowConnect.SetActive( true );
			_clsBilling.purchase( CMN_Billing.ITEM.GOLD_LUCK_DOLL );
		}
	}

	// 合わせ人形完了ウィンドウ
	public void update_DollComplete()
	{
		if( _windowDollComplete.update() == true )
		{
			open();
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
	}

	// ボーナスボールウィンドウ
	public void update_BGBall()
	{
		CMN_WindowOkCancel.BUTTON btn = _windowBGBall.update();
		if( btn == CMN_WindowOkCancel.BUTTON.CANCEL )
		{
			_state = STATE.NONE;
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
		else if( btn == CMN_WindowOkCancel.BUTTON.OK )
		{
			_flgNext = false;
			_state = STATE.CONNECT;
			_stateNext = STATE.BG_BALL_COMPLETE;
			_windowConnect.SetActive( true );
			_clsBilling.purchase( CMN_Billing.ITEM.BONUS_GAME_BALL );
		}
	}

	// ボーナスボール完了ウィンドウ
	public void update_BGBallComplete()
	{
		if( _windowBGBallComplete.update() == true )
		{
			open();
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
	}

	// エラーウィンドウ
	public void update_Error()
	{
		if( _windowError.update() == true )
		{
			// An error returns to NONE without calling open, so the button state and purchase
			// checks stay as they were.
			_state = STATE.NONE;
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
	}


	// ここから先はUnityの処理から呼ばれる

	public static void setNext()
	{
		_flgNext = true;
	}
	public static void setCancel()
	{
		// A cancel goes through update_Connect to NONE, which closes the connecting window without
		// showing any result window.
		_flgNext = true;
		_stateNext = STATE.NONE;
	}
	public static void setError()
	{
		_flgNext = true;
		_stateNext = STATE.ERROR;
	}
}
