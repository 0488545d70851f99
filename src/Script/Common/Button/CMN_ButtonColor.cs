/*
 * Touch button that shows off and on by tinting its SpriteRenderer, dark gray (0.25) for off and
 * white for on by default.
 */
using UnityEngine;

public class CMN_ButtonColor : CMN_Touch {
	// OFF/ON色
	public Color	_colorOFF = new Color( 0.25f, 0.25f, 0.25f );
	public Color	_colorON = new Color( 1.0f, 1.0f, 1.0f );
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// ----- 表示動作系 -----
	// ボタンOFF
	public void setButtonOff() {
		GetComponent<SpriteRenderer>().color = _colorOFF;
	}
	
	// ボタンON
	public void setButtonOn() {
		GetComponent<SpriteRenderer>().color = _colorON;
	}
}
