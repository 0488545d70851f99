/*
 * A two-button confirm window that starts hidden. After open, each update checks OK and then
 * Cancel, and hides the window on the release that completes either one.
 */
using UnityEngine;

public class CMN_WindowOkCancel : MonoBehaviour {

	public enum BUTTON{
		NONE,
		OK,
		CANCEL,
	}

	public CMN_Button _btnOK;
	public CMN_Button _btnCancel;

	public void init()
	{
		gameObject.SetActive(false);

		_btnOK.setButtonOff();
		_btnCancel.setButtonOff();
	}

	public void open()
	{
		gameObject.SetActive(true);
		
		_btnOK.setButtonOff();
		_btnCancel.setButtonOff();
	}

	public BUTTON update()
	{
		CMN_Touch.TOUCH_STATE ret = _btnOK.checkTouch_Single();

		if( ret == CMN_Touch.TOUCH_STATE.BEGAN ){
			_btnOK.setButtonOn();
		}
		else if( ret == CMN_Touch.TOUCH_STATE.END ){
			gameObject.SetActive(false);

			return BUTTON.OK;
		}

		// Reached only when OK did not end this frame, so OK wins if both end together.
		ret = _btnCancel.checkTouch_Single();
		
		if( ret == CMN_Touch.TOUCH_STATE.BEGAN ){
			_btnCancel.setButtonOn();
		}
		else if( ret == CMN_Touch.TOUCH_STATE.END ){
			gameObject.SetActive(false);

			return BUTTON.CANCEL;
		}

		return BUTTON.NONE;
	}

}
