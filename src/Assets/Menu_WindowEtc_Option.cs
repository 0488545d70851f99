/*
 * Options dialog for button layout and auto attack, each a pair of mutually exclusive buttons.
 * open reads both settings from save data into fields and lights the matching button. update lets
 * the player flip them and writes them back only when Enter is released, so Cancel leaves save
 * data untouched and the next open re-reads it. update returns true on Enter or Cancel, which the
 * caller treats as closed.
 */
using UnityEngine;

public class Menu_WindowEtc_Option : MonoBehaviour
{
	public CMN_Button		_btnEnter;
	public CMN_Button		_btnCancel;
	public CMN_Button		_btnLayoutA;
	public CMN_Button		_btnLayoutB;
	public CMN_Button		_btnAutoAttackOff;
	public CMN_Button		_btnAutoAttackOn;

	/// <summary>
	/// open treats any saved value other than 1 as 0 when lighting the buttons, but keeps the raw
	/// value in the field.
	/// </summary>
	private int				_optionLayout;
	private int				_optionAutoAttack;
	
	//--------------------------------------
	public void init()
	{
		this.gameObject.SetActive( false );
	}

	//--------------------------------------
	public void open()
	{
		this.gameObject.SetActive( true );

		_btnEnter.setButtonOff();
		_btnCancel.setButtonOff();

		_optionLayout = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.OPTION_BTN_LAYOUT );

		switch( _optionLayout )
		{
		case 1:
			_btnLayoutA.setButtonOff();
			_btnLayoutB.setButtonOn();
			break;

		default:
			_btnLayoutA.setButtonOn();
			_btnLayoutB.setButtonOff();
			break;
		}

		_optionAutoAttack = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.OPTION_AUTO_ATTACK );

		switch( _optionAutoAttack )
		{
		case 1:
			_btnAutoAttackOff.setButtonOff();
			_btnAutoAttackOn.setButtonOn();
			break;
			
		default:
			_btnAutoAttackOff.setButtonOn();
			_btnAutoAttackOn.setButtonOff();
			break;
		}
	}

	//--------------------------------------
	public bool update()
	{
		CMN_Touch.TOUCH_STATE state;

		state = _btnEnter.checkTouch_Single();
		
		// Enter and Cancel call setButtonOn on BEGAN, act on END, and return at once, so no toggle
		// is read in that call.
		if( state == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_btnEnter.setButtonOn();
		}
		else if( state == CMN_Touch.TOUCH_STATE.END )
		{
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.OPTION_BTN_LAYOUT, _optionLayout );
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.OPTION_AUTO_ATTACK, _optionAutoAttack );

			_btnEnter.setButtonOff();

			this.gameObject.SetActive( false );

			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );

			return (true);
		}

		state = _btnCancel.checkTouch_Single();
		
		if( state == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			_btnCancel.setButtonOn();
		}
		else if( state == CMN_Touch.TOUCH_STATE.END )
		{
			_btnCancel.setButtonOff();

			this.gameObject.SetActive( false );

			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );

			return (true);
		}

		// A toggle is polled only when its value is not already selected, so touching the active
		// button plays no sound. If the saved value was neither 0 nor 1, both buttons of the pair
		// are polled.
		if( _optionLayout != 0 )
		{
			state = _btnLayoutA.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				// Toggles act on BEGAN, unlike Enter and Cancel.
				_optionLayout = 0;
				_btnLayoutA.setButtonOn();
				_btnLayoutB.setButtonOff();

				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}
		}

		if( _optionLayout != 1 )
		{
			state = _btnLayoutB.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_optionLayout = 1;
				_btnLayoutA.setButtonOff();
				_btnLayoutB.setButtonOn();
				
				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}
		}

		if( _optionAutoAttack != 0 )
		{
			state = _btnAutoAttackOff.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_optionAutoAttack = 0;
				_btnAutoAttackOff.setButtonOn();
				_btnAutoAttackOn.setButtonOff();

				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}
		}
		
		if( _optionAutoAttack != 1 )
		{
			state = _btnAutoAttackOn.checkTouch_Single();
			
			if( state == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_optionAutoAttack = 1;
				_btnAutoAttackOff.setButtonOff();
				_btnAutoAttackOn.setButtonOn();
				
				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}
		}

		return (false);
	}
}
