/*
 * Shows one of three upgrade windows, one per character tab, and keeps the player's money in step
 * with them. init reads money from save data, shows it on the score display and passes it to all
 * three windows. Each update call first handles a tab touch that swaps the active window, then
 * calls the active window's update with the current money. Whatever that window returns becomes
 * the new money, which is saved and redisplayed only when it changed. Awake sets up the Knight tab
 * as the starting one.
 */
using UnityEngine;

public class Menu_WindowCustom : MonoBehaviour
{
	public enum CHARA
	{
		COMMON,
			KNIGHT,
			WITCH
	}

	public CMN_Button		_btnChara_Common;
	public CMN_Button		_btnChara_Knight;
	public CMN_Button		_btnChara_Witch;
	public GameObject		_objWindow_Common;
	public GameObject		_objWindow_Knight;
	public GameObject		_objWindow_Witch;
	public GM_Score			_clsScoreMoney;

	/// <summary>
	/// Starts as KNIGHT so it agrees with the window and button state Awake sets up; update uses it
	/// to pick which window to drive.
	/// </summary>
	private CHARA			_chara = CHARA.KNIGHT;
	private int				_money;

	//-----------------------------------
	private void Awake()
	{
		_objWindow_Common.SetActive( false );
		_objWindow_Knight.SetActive( true );
		_objWindow_Witch.SetActive( false );	

		_btnChara_Common.setButtonOff();
		_btnChara_Knight.setButtonOn();
		_btnChara_Witch.setButtonOff();
	}

	public void init()
	{
		_money = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.MONEY );
		_clsScoreMoney.init();
		_clsScoreMoney.setScore( _money );

		_objWindow_Common.GetComponent<Menu_WindowCustom_Common>().init( _money );
		_objWindow_Knight.GetComponent<Menu_WindowCustom_Knight>().init( _money );
		_objWindow_Witch.GetComponent<Menu_WindowCustom_Witch>().init( _money );
	}

	public void update()
	{
		// Defaults to the current amount, so if no window runs below, the compare at the end finds
		// no change and nothing is saved.
		int money = _money;

		// The else-if chain handles at most one tab per call. The _chara check makes a touch on
		// the already selected tab do nothing, so there is no re-init and no sound.
		if( _btnChara_Common.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN &&
		                                            _chara != CHARA.COMMON )
		{
			_chara = CHARA.COMMON;

			_objWindow_Common.SetActive( true );
			_objWindow_Knight.SetActive( false );
			_objWindow_Witch.SetActive( false );			

			_btnChara_Common.setButtonOn();
			_btnChara_Knight.setButtonOff();
			_btnChara_Witch.setButtonOff();

			// Re-init with the current money so the window's levels and button prices are fresh
			// when it appears.
			_objWindow_Common.GetComponent<Menu_WindowCustom_Common>().init( _money );

			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
		else if( _btnChara_Knight.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN &&
		                                                 _chara != CHARA.KNIGHT )
		{
			_chara = CHARA.KNIGHT;

			_objWindow_Common.SetActive( false );
			_objWindow_Knight.SetActive( true );
			_objWindow_Witch.SetActive( false );			

			_btnChara_Common.setButtonOff();
			_btnChara_Knight.setButtonOn();
			_btnChara_Witch.setButtonOff();

			_objWindow_Knight.GetComponent<Menu_WindowCustom_Knight>().init( _money );

			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
		else if( _btnChara_Witch.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN &&
		                                                _chara != CHARA.WITCH )
		{
			_chara = CHARA.WITCH;

			_objWindow_Common.SetActive( false );
			_objWindow_Knight.SetActive( false );
			_objWindow_Witch.SetActive( true );			

			_btnChara_Common.setButtonOff();
			_btnChara_Knight.setButtonOff();
			_btnChara_Witch.setButtonOn();

			_objWindow_Witch.GetComponent<Menu_WindowCustom_Witch>().init( _money );

			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}

		// Runs in the same call as a tab switch, so a newly selected window is updated at once.
		switch( _chara )
		{
		case CHARA.COMMON:
			money = _objWindow_Common.GetComponent<Menu_WindowCustom_Common>().update( _money );
			break;
		case CHARA.KNIGHT:
			money = _objWindow_Knight.GetComponent<Menu_WindowCustom_Knight>().update( _money );
			break;
		case CHARA.WITCH:
			money = _objWindow_Witch.GetComponent<Menu_WindowCustom_Witch>().update( _money );
			break;
		default:
			break;
		}

		// Example: with 1000 money, a confirmed level-up costing 300 returns 700, which is written
		// to save data and shown. An unchanged 1000 skips both.
		if( _money != money )
		{
			_money = money;
			CMN_SaveData.setData( CMN_SaveData.SAVE_ID.MONEY, _money );
			_clsScoreMoney.setScore( _money );
		}
	}
}
