/*
 * A one-button window: update, called each frame, lights the button when a press begins on it, and
 * hides the window and returns true when that press ends.
 */
using UnityEngine;

public class CMN_WindowEnter : MonoBehaviour {

	public CMN_Button _btnEnter;

	public void init()
	{
		gameObject.SetActive(false);

		_btnEnter.setButtonOff();
	}

	public void open()
	{
		gameObject.SetActive(true);

		_btnEnter.setButtonOff();
	}

	public bool update()
	{
		CMN_Touch.TOUCH_STATE ret = _btnEnter.checkTouch_Single();

		if( ret == CMN_Touch.TOUCH_STATE.BEGAN ){
			_btnEnter.setButtonOn();
		}
		else if( ret == CMN_Touch.TOUCH_STATE.END ){
			gameObject.SetActive(false);

			return true;
		}

		return false;
	}

}
