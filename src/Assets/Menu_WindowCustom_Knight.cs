/*
 * Upgrade window for the Knight's six stats, each with a saved level, a level text, a level-up
 * button and a dialog caption sprite. init reads all six levels from the Knight save keys, shows
 * them and prices each button against the given money. After a confirmed level-up the base class
 * calls init again, so the display follows the new save data. update_Default opens the level-up
 * dialog for the first touched button, passing the level, its cost table and the key the base
 * class writes on OK.
 */
using UnityEngine;

public class Menu_WindowCustom_Knight : Menu_WindowCustom_Base
{
	public GameObject			_btnLevelup_Offense;
	public GameObject			_btnLevelup_AttackSpeed;
	public GameObject			_btnLevelup_AttackArea;
	public GameObject			_btnLevelup_KnockBack;
	public GameObject			_btnLevelup_Combo;
	public GameObject			_btnLevelup_Defense;
	
	public Menu_Text_Level		_textLevel_Offense;
	public Menu_Text_Level		_textLevel_AttackSpeed;
	public Menu_Text_Level		_textLevel_AttackArea;
	public Menu_Text_Level		_textLevel_KnockBack;
	public Menu_Text_Level		_textLevel_Combo;
	public Menu_Text_Level		_textLevel_Defense;
	
	public Sprite				_sprText_Offense;
	public Sprite				_sprText_AttackSpeed;
	public Sprite				_sprText_AttackArea;
	public Sprite				_sprText_KnockBack;
	public Sprite				_sprText_Combo;
	public Sprite				_sprText_Defense;

	private int					_levelOffense;
	private int					_levelAttackSpeed;
	private int					_levelAttackArea;
	private int					_levelKnockBack;
	private int					_levelCombo;
	private int					_levelDefense;

	//--------------------------------
	public override void init( int money )
	{
		// Levels are cached in fields because update_Default passes them to pushButton, which uses
		// them to pick the dialog's cost.
		_levelOffense = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_OFFENSE );
		_textLevel_Offense.setLevel( _levelOffense );

		_levelAttackSpeed = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_SPEED );
		_textLevel_AttackSpeed.setLevel( _levelAttackSpeed );

		_levelAttackArea = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_AREA );
		_textLevel_AttackArea.setLevel( _levelAttackArea );

		_levelKnockBack = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_KNOCKBACK );
		_textLevel_KnockBack.setLevel( _levelKnockBack );

		_levelCombo = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_COMBO );
		_textLevel_Combo.setLevel( _levelCombo );

		_levelDefense = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_DEFENSE );
		_textLevel_Defense.setLevel( _levelDefense );

		// Five stats share LEVELUP_MONEY_COMMON, so equal levels cost the same; a level past the
		// table end throws when indexed.
		int need_money = LEVELUP_MONEY_COMMON[_levelOffense];
		setButton( _btnLevelup_Offense, money, need_money );

		need_money = LEVELUP_MONEY_COMMON[_levelAttackSpeed];
		setButton( _btnLevelup_AttackSpeed, money, need_money );

		need_money = LEVELUP_MONEY_COMMON[_levelAttackArea];
		setButton( _btnLevelup_AttackArea, money, need_money );

		need_money = LEVELUP_MONEY_COMMON[_levelKnockBack];
		setButton( _btnLevelup_KnockBack, money, need_money );

		// Combo alone uses LEVELUP_MONEY_COMBO, the same table pushButton receives for it, so the
		// button price and the dialog price come from one table.
		need_money = LEVELUP_MONEY_COMBO[_levelCombo];
		setButton( _btnLevelup_Combo, money, need_money );

		need_money = LEVELUP_MONEY_COMMON[_levelDefense];
		setButton( _btnLevelup_Defense, money, need_money );
	}
	
	public override void update_Default()
	{
		// Checked top to bottom; once a button reports BEGAN, the later buttons are not polled in
		// that call.
		if( _btnLevelup_Offense.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_Offense, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelOffense, LEVELUP_MONEY_COMMON, CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_OFFENSE );
		}
		else if( _btnLevelup_AttackSpeed.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_AttackSpeed, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelAttackSpeed, LEVELUP_MONEY_COMMON, CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_SPEED );
		}
		else if( _btnLevelup_AttackArea.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_AttackArea, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelAttackArea, LEVELUP_MONEY_COMMON, CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_AREA );
		}
		else if( _btnLevelup_KnockBack.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			// KnockBack is saved under KNIGHT_LEVEL_ATTACK_KNOCKBACK, the same key init reads, so
			// the cached level and the saved one line up.
			pushButton( _sprText_KnockBack, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelKnockBack, LEVELUP_MONEY_COMMON, CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_KNOCKBACK );
		}
		else if( _btnLevelup_Combo.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			// Combo is capped at three levels in the dialog; the other five stats are capped at
			// ten.
			pushButton( _sprText_Combo, Menu_LevelupWindow.MAX_LEVEL.LEVEL_3, _levelCombo, LEVELUP_MONEY_COMBO, CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_COMBO );
		}
		else if( _btnLevelup_Defense.GetComponent<CMN_Button>().checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
		{
			pushButton( _sprText_Defense, Menu_LevelupWindow.MAX_LEVEL.LEVEL_10, _levelDefense, LEVELUP_MONEY_COMMON, CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_DEFENSE );
		}
	}
}
