/*
 * Touch button that shows its off or on state by swapping the SpriteRenderer's sprite between two
 * Inspector-set sprites.
 */
using UnityEngine;

public class CMN_Button : CMN_Touch {
	// OFF/ON画像
	public Sprite _spBtnOff;
	public Sprite _spBtnOn;
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// ----- 表示動作系 -----
	// ボタンOFF
	public void setButtonOff() {
		GetComponent<SpriteRenderer>().sprite = _spBtnOff;
	}
	
	// ボタンON
	public void setButtonOn() {
		GetComponent<SpriteRenderer>().sprite = _spBtnOn;
	}
	
	public void setColor( float r, float g, float b ) {
		// The three-argument Color constructor sets alpha to 1.
		GetComponent<SpriteRenderer>().color = new Color( r, g, b );
	}
}
