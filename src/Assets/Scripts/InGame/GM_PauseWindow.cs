/*
 * Shows the pause window with both buttons reset and a pause sound. It is then polled once per
 * frame through update, which returns the button that was released and hides the window itself
 * when that happens.
 */
using UnityEngine;

public class GM_PauseWindow : MonoBehaviour
{
	public enum BUTTON
	{
		NONE,
		RESUME,
		TITLE,
	}

	public CMN_Button _btnResume;
	public CMN_Button _btnTitle;

	private void Awake()
	{
	}


	public void init()
	{
		this.gameObject.SetActive( true );
		_btnResume.setButtonOff();
		_btnTitle.setButtonOff();
		
		GameObject.Find( "audioSE_Pause" ).GetComponent<GM_AudioSE_Pause>().play( GM_AudioSE_Pause.KIND.PAUSE_00 );
	}


	public BUTTON update()
	{
		// Resume is checked first and returns at once, so if both buttons are released on the same
		// frame, RESUME wins and the title button is not looked at.
		CMN_Touch.TOUCH_STATE state = _btnResume.checkTouch_Single();
		if ( state == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_btnResume.setButtonOn();
		}
		else if ( state == CMN_Touch.TOUCH_STATE.END )
		{
			GameObject.Find( "audioSE_Pause" ).GetComponent<GM_AudioSE_Pause>().play( GM_AudioSE_Pause.KIND.PAUSE_01 );
			this.gameObject.SetActive( false );
			return BUTTON.RESUME;
		}

		state = _btnTitle.checkTouch_Single();
		if ( state == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_btnTitle.setButtonOn();
		}
		else if ( state == CMN_Touch.TOUCH_STATE.END )
		{
			GameObject.Find( "audioSE_Pause" ).GetComponent<GM_AudioSE_Pause>().play( GM_AudioSE_Pause.KIND.PAUSE_01 );
			this.gameObject.SetActive( false );
			return BUTTON.TITLE;
		}

		return BUTTON.NONE;
	}
}
