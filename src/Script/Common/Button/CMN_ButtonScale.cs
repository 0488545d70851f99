/*
 * Touch button that shows off and on by setting the Animator bool flgBtnOn, so the animations do
 * the visual change.
 */
using UnityEngine;

public class CMN_ButtonScale : CMN_Touch {

	// ----------------------------------
	// メソッド
	// ----------------------------------
	// ----- 表示動作系 -----
	// ボタンOFF
	public void setButtonOff() {
		GetComponent<Animator>().SetBool("flgBtnOn", false);
	}
	
	// ボタンON
	public void setButtonOn() {
		GetComponent<Animator>().SetBool("flgBtnOn", true);
	}
}
