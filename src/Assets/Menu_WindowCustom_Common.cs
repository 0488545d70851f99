/*
 * Upgrade window for shared stats. init reads three levels from save data, shows them, and prices
 * each level-up button against the given money. It shows two item objects only when their saved
 * values are nonzero. update_Default, called by the base class in its default state, opens the
 * level-up dialog for the first touched button.
 */
using UnityEngine;

public class Menu_WindowCustom_Common : Menu_WindowCustom_Base
{
	public GameObject			_btnLevelup_Magnet;
	public GameObject			_btnLevelup_Follow;
	public GameObject			_btnLevelup_ChangeSpeed;
	
	public Menu_Text_Level		_textLevel_Magnet;
	public Menu_Text_Level		_textLevel_Follow;
	public Menu_Text_Level		_textLevel_ChangeSpeed;
	
	public Sprite				_sprText_Magnet;
	public Sprite				_sprText_Follow;
	public Sprite				_sprText_ChangeSpeed;
	
	public GameObject			_objItemDoll;
	public GameObject			_objItemBGBall;

	private int					_levelMagnet;
	private int					_levelFollow;
	private int					_levelChangeSpeed;

	//--------------------------------
	public override void init( int money )
	{
		// The base class calls init again after a confirmed level-up, so reading the level here
		// picks up the newly saved value.
		_levelMagnet = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.LEVEL_MAGNET );
		_textLevel_Magnet.setLevel( _levelMagnet );

		_levelFollow = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.LEVEL_FOLLOW );
		_textLevel_Follow.setLevel( _levelFollow );

		_levelChangeSpeed = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.LEVEL_CHANGE_SPEED );
		_textLevel_ChangeSpeed.setLevel( _levelChangeSpeed );

		// Each stat's level indexes its own cost table. The cost found there decides whether
		// setButton hides, enables or greys the button.
		int need_money = LEVELUP_MONEY_MAGNET[_levelMagnet];
		setButton( _btnLevelup_Magnet, money, need_money );

		need_money = LEVELUP_MONEY_FOLLOW[_levelFollow];
		setButton( _btnLevelup_Follow, money, need_money );
		
		need_money = LEVELUP_MONEY_CHANGE_SPEED[_levelChangeSpeed];
		setButton( _btnLevelup_ChangeSpeed, money, need_money );

		int item_doll = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.ITEM_DOLL );
		
		// Any nonzero saved value shows the item object; zero hides it.
		if( item_doll == 0 )
		{
			_objItemDoll.SetActive( false );
		}
		else
		{
			_objItemDoll.SetActive( true );
		}
		
		int item_bgball = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.ITEM_BONUS_BALL );

		if( item_bgball == 0 )
		{
			_objItemBGBall.SetActive( false );
		}
		else
		{
			_objItemBGBall.SetActive( true );
		}
	}
	
	public override void update_Default()
	{
		// The else-if chain opens at most one dialog per call. All three stats here use the
		// ten-level cap and pass the same cost table that init used for their button.
		if( _btnLevelup_Magnet.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_Magnet, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelMagnet, LEVELUP_MONEY_MAGNET, CMN_SaveData.SAVE_ID.LEVEL_MAGNET );
		}
		else if( _btnLevelup_Follow.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_Follow, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelFollow, LEVELUP_MONEY_FOLLOW, CMN_SaveData.SAVE_ID.LEVEL_FOLLOW );
		}
		else if( _btnLevelup_ChangeSpeed.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_ChangeSpeed, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelChangeSpeed, LEVELUP_MONEY_CHANGE_SPEED, CMN_SaveData.SAVE_ID.LEVEL_CHANGE_SPEED );
		}
	}
}
