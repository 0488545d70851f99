/*
 * Menu page with title, help, store and option buttons, run as a small state machine. In NONE it
 * polls the buttons: each calls setButtonOn on BEGAN and acts on END by opening its window. While
 * a window is open, only that window's update runs, and its returning true sends the page back to
 * NONE. The title button leaves for the Title_Load scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_WindowEtc : MonoBehaviour
{
	enum STATE
	{
		NONE,
		HELP,
		STORE,
		OPTION
	}

	public CMN_Button			_btnTitle;
	public CMN_Button			_btnHelp;
	public CMN_Button			_btnStore;
	public CMN_Button			_btnOption;
	public CMN_WindowEnter		_clsWindowHelp;
	public Menu_WindowEtc_Store	_clsWindowStore;
	public Menu_WindowEtc_Option _clsWindowOption;


	private STATE				_state;
	
	//-----------------------------
	public void init()
	{
		// Resetting to NONE and initialising the sub windows means the page starts with no window
		// open, however it was left.
		_state = STATE.NONE;

		_btnTitle.setButtonOff();
		_btnHelp.setButtonOff();
		_btnStore.setButtonOff();
		_btnOption.setButtonOff();

		_clsWindowHelp.init();
		_clsWindowStore.init();
		_clsWindowOption.init();
	}

	//---------------------------
	public void update()
	{
		if( _state == STATE.HELP )
		{
			// Only the help close plays the select sound here; the store and option branches play
			// nothing on return.
			if( _clsWindowHelp.update() == true )
			{
				_state = STATE.NONE;
				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}
		}
		else if( _state == STATE.STORE )
		{
			if( _clsWindowStore.update() == true )
			{
				_state = STATE.NONE;
			}
		}
		else if( _state == STATE.OPTION )
		{
			if( _clsWindowOption.update() == true )
			{
				_state = STATE.NONE;
			}
		}
		else
		{
			// Unlike the tab chain in the custom menu, every button is polled each call rather
			// than chained with else-if.
			CMN_Touch.TOUCH_STATE state;
			
			state = _btnHelp.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_btnHelp.setButtonOn();
			}
			else if( state == CMN_Touch.TOUCH_STATE.END )
			{
				_btnHelp.setButtonOff();

				_state = STATE.HELP;
				_clsWindowHelp.open();

				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}

			state = _btnStore.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_btnStore.setButtonOn();
			}
			else if( state == CMN_Touch.TOUCH_STATE.END )
			{
				_btnStore.setButtonOff();

				_state = STATE.STORE;
				_clsWindowStore.open();

				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}

			state = _btnOption.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_btnOption.setButtonOn();
			}
			else if( state == CMN_Touch.TOUCH_STATE.END )
			{
				_btnOption.setButtonOff();

				_state = STATE.OPTION;
				_clsWindowOption.open();

				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}

			state = _btnTitle.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_btnTitle.setButtonOn();
			}
			else if( state == CMN_Touch.TOUCH_STATE.END )
			{
				// The title button is not set back off before the scene load.
				SceneManager.LoadScene( "Title_Load" );
			}
		}
	}
}
