/*
 * Shared behaviour for the upgrade windows: a two-state machine that either lets the subclass poll
 * its level-up buttons or drives the level-up dialog. Subclasses override init and update_Default.
 * pushButton switches to the dialog. On OK, the stored save ID gets the next level, the cost is
 * subtracted and init is called again to refresh the window.
 */
using UnityEngine;

public class Menu_WindowCustom_Base : Menu_DefineLevel
{
	public enum STATE
	{
		DEFAULT,
		UPDATE_WINDOW,
	}

	public Menu_LevelupWindow	_windowLevelup;

	protected STATE				_state;
	/// <summary>
	/// Written only by pushButton and read when OK is pressed, so it names the stat whose button
	/// was pushed last.
	/// </summary>
	protected CMN_SaveData.SAVE_ID	_saveID;

	//-----------------------------------
	private void Awake()
	{

		_state = STATE.DEFAULT;
		_windowLevelup.gameObject.SetActive( false );
	}

	//----------------------------------
	public virtual void init( int money )
	{

	}

	public virtual int update( int money )
	{
		int updateMoney = money;

		switch( _state )
		{
		case STATE.DEFAULT:
			update_Default();
			break;
		case STATE.UPDATE_WINDOW:
			updateMoney = update_LevelupWindow( money );
			break;
		}

		return updateMoney;
	}

	public virtual void update_Default()
	{

	}

	protected int update_LevelupWindow( int money )
	{
		Menu_LevelupWindow.BUTTON btn = _windowLevelup.update();

		if( btn == Menu_LevelupWindow.BUTTON.CANCEL )
		{
			_state = STATE.DEFAULT;
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
		}
		else if( btn == Menu_LevelupWindow.BUTTON.OK )
		{
			_state = STATE.DEFAULT;
			// The level is saved before init runs, because init reads levels back from save data.
			// The returned money goes to the caller, which saves it.
			CMN_SaveData.setData( _saveID, _windowLevelup.level + 1 );
			money -= _windowLevelup.money;
			init( money );
			GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.LEVEL_UP );
		}

		return money;
	}

	//---------------------
	protected void setButton( GameObject btn, int money, int need_money )
	{
		btn.GetComponent<GM_Score>().init();
		btn.GetComponent<GM_Score>().setScore( need_money );

		// A zero cost hides the button. Otherwise, with money 500, a cost of 300 shows a
		// full-colour number with the collider on; a cost of 800 greys the number to half
		// brightness and turns the collider off so the button cannot be touched.
		if( need_money == 0 )
		{
			btn.SetActive( false );
		}
		else if( need_money <= money )
		{
			btn.GetComponent<GM_Score>().setColor( 1.0f, 1.0f, 1.0f, 1.0f );
			btn.GetComponent<CMN_Button>().setButtonOff();
			btn.GetComponent<BoxCollider2D>().enabled = true;
		}
		else
		{
			btn.GetComponent<GM_Score>().setColor( 0.5f, 0.5f, 0.5f, 1.0f );
			btn.GetComponent<CMN_Button>().setButtonOn();
			btn.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	//-------------------------
	protected void pushButton( Sprite spriteText, Menu_LevelupWindow.MAX_LEVEL levelMax, int level, int[] listMoney, CMN_SaveData.SAVE_ID saveID )
	{
		_state = STATE.UPDATE_WINDOW;
		_saveID = saveID;
		
		// listMoney[level] is the price handed to the dialog; a level past the array end throws
		// when indexed.
		_windowLevelup.init( spriteText, levelMax, level, listMoney[level] );
	}
}
