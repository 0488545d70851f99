/*
 * A failure window whose update hides the window and returns true on the frame the OK button's
 * touch begins; otherwise update returns false.
 */
using UnityEngine;

public class Ad_WindowFailed : MonoBehaviour {
	public CMN_Touch _btnEnter;
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// 初期化
	void Awake() {
	}
	
	// ----- 動作系 -----
	// 更新
	public bool update() {
		// OKタッチ
		if( _btnEnter.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN ) {
			gameObject.SetActive(false);
			return true;
		}
		return false;
	}
}
