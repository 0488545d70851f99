/*
 * Plays one ad through the ad SDK and shows a window for each outcome. The static init starts the
 * SDK. show either plays an ad or opens the init-failed window. The SDK's result callback then
 * sets the state to PLAY_FAILED or PLAY_FINISH and opens the matching window. Callers poll update
 * each frame, which returns true once the player dismisses a failure window.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class Ad_UnityAds : MonoBehaviour {
	public enum STATE {
		NONE,
		SHOW,
		INIT_FAILED,
		PLAY_FAILED, 
		PLAY_FINISH,
	};
	
	private const bool TEST_MODE = false;
	private const string APP_ID = "UNITY_ADS_GAME_ID";
	
	// 広告が利用できない場合に表示するウインドウ
	public Ad_WindowFailed _clsWindow_InitFailed;
	public Ad_WindowFailed _clsWindow_PlayFailed;
	public GameObject _objWindow_PlayFinish;
	
	// ----------------------------------
	// 変数
	// ----------------------------------
	// 広告表示状況
	private STATE _state;
	
	public STATE state {
		get { return _state; }
	}
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// ----- 初期化系 -----
	// 初期化
	void Awake() {
		// All three result windows start hidden; only setInitFailed and callback_ShowResult turn
		// them on.
		_clsWindow_InitFailed.gameObject.SetActive(false);
		_clsWindow_PlayFailed.gameObject.SetActive(false);
		_objWindow_PlayFinish.SetActive(false);
	}
	
	// ----- 状態取得系 -----
	// 初期化
	public static void init() {
		// 広告の初期化
		if( Advertisement.isSupported == true && Advertisement.isInitialized == false ) {
			// Initialize is skipped on unsupported platforms and when already initialized, so init
			// can be called more than once.
			Advertisement.Initialize( APP_ID, TEST_MODE );
		}
	}
	
	public static bool isReady() {
		return Advertisement.IsReady();
	}
	
	// ----- 動作系 -----
	// 広告を表示させる。
	public bool show() {
		// 表示
		if( Advertisement.IsReady() ) {
			_state = STATE.SHOW;
			ShowOptions options = new ShowOptions();
			options.resultCallback = (result)=> {
				callback_ShowResult( result );
			};
			
			// No placement id is passed; the outcome arrives later through callback_ShowResult,
			// and show returns true before it does.
			Advertisement.Show( null, options );
		}
		// 初期化失敗
		else {
			setInitFailed();
			return false;
		}
		
		return true;
	}
	
	public void setInitFailed() {
		_state = STATE.INIT_FAILED;
		_clsWindow_InitFailed.gameObject.SetActive(true);
	}
	
	// ----- 動作系 -----
	// 更新
	public bool update() {
		// Only the two failure states are polled; SHOW, PLAY_FINISH and NONE return false, so
		// callers must read state to see that an ad finished.
		switch( _state ) {
			case STATE.INIT_FAILED:	return update_InitFailed();
			case STATE.PLAY_FAILED:	return update_PlayFailed();
		}
		
		return false;
	}
	
	public bool update_InitFailed() {
		if( _clsWindow_InitFailed.update() ) {
			_clsWindow_InitFailed.gameObject.SetActive(false);
			return true;
		}
		return false;
	}
	
	public bool update_PlayFailed() {
		if( _clsWindow_PlayFailed.update() ) {
			return true;
		}
		return false;
	}
	
	public void callback_ShowResult( ShowResult show_result ) {
		// 失敗した場合も終わり
		if( show_result == ShowResult.Failed ) {
			_state = STATE.PLAY_FAILED;
			_clsWindow_PlayFailed.gameObject.SetActive(true);
		}
		// 終了
		else {
			// Any result other than Failed, such as Skipped or Finished, counts as finished.
			_state = STATE.PLAY_FINISH;
			_objWindow_PlayFinish.SetActive(true);
		}
	}
}
