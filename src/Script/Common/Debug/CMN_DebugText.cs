/*
 * Scales its GUIText font size at Awake by screen width over the 720 design width, so size 20 on a
 * 1080-wide screen becomes floor(30) = 30; setText replaces the shown text.
 */
using UnityEngine;

public class CMN_DebugText : MonoBehaviour {
	
	// ---------- 初期化 ----------
	void Awake() {
		// フォント倍率設定（端末によって大きさが異なっていたため調整）
		float refScreenWidth = CMN_Camera2D.BASE_SCREEN_WIDTH;
		float screenWidth = Screen.width;
		int fontSize = GetComponent<GUIText>().fontSize;
		GetComponent<GUIText>().fontSize = (int)Mathf.Floor(fontSize * (screenWidth / refScreenWidth) );
	}
	
	// デバッグ表示リセット
	public void setText( string text ) {
		GetComponent<GUIText>().text = text;
	}
}
