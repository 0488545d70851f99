/*
 * Base class for playable characters. init stores the upgrade levels and builds the current stat
 * values from per-level tables. powerUp_Start scales those values and shows the power-up effect,
 * and powerUp_End rebuilds them from the tables. The attack methods here do nothing and return 0;
 * subclasses override them and read the current values when spawning attacks. Trigger contacts are
 * routed by tag to the GM_PlayerManager on the parent, and enemy hits carry the current defense
 * value.
 */
using UnityEngine;

public class GM_PlayerChara : CMN_ObjectBase
{
	protected const float POWERUP_DEFENSE = 0.75f;
	protected const float POWERUP_OFFENSE = 1.5f;
	protected const float POWERUP_ATTACK_SPEED = 1.5f;
	protected const float POWERUP_ATTACK_AREA = 1.5f;
	protected const float POWERUP_ATTACK_KNOCKBACK = 1.5f;
	protected const int POWERUP_COMBO = 1;

	public GameObject _objPowerUpEF;

	/// <summary>
	/// Each table is indexed by a level from 0 to 9. Any level outside that range throws
	/// IndexOutOfRangeException when the values are built.
	/// </summary>
	protected readonly float[] LEVELUP_DEFENSE			= new float[] { 1.0f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f, 0.6f, 0.5f };
	protected readonly float[] LEVELUP_OFFENSE			= new float[] { 1.0f, 1.2f, 1.4f, 1.6f, 1.8f, 2.0f, 2.2f, 2.4f, 2.6f, 3.0f };
	/// <summary>
	/// Unlike the multiplier rows, the speed and knockback rows are amounts. The shown characters
	/// subtract the speed value from their wait times and add the knockback value to an attack's
	/// knockback.
	/// </summary>
	protected readonly float[] LEVELUP_ATTACK_SPEED		= new float[] { 0.0f, 0.02f, 0.04f, 0.06f, 0.08f, 0.1f, 0.12f, 0.14f, 0.16f, 0.2f };
	protected readonly float[] LEVELUP_ATTACK_AREA		= new float[] { 1.0f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 2.0f };
	protected readonly float[] LEVELUP_ATTACK_KNOCKBACK	= new float[] { 0.0f, 0.03f, 0.06f, 0.09f, 0.12f, 0.15f, 0.18f, 0.21f, 0.24f, 0.3f };
	protected int _levelDefense;
	protected int _levelOffense;
	protected int _levelAttackSpeed;
	protected int _levelAttackArea;
	protected int _levelAttackKnockBack;
	protected int _levelCombo;

	public bool flgAutoAttack
	{
		get { return _flgAutoAttack; }
	}
	protected bool _flgAutoAttack;
	public int attackCombo
	{
		get { return _attackCombo; }
	}
	/// <summary>
	/// The base class never assigns this field or _comboCancelTime, so both stay 0 unless a
	/// subclass sets them.
	/// </summary>
	protected int _attackCombo;
	public float comboCancelTime
	{
		get { return _comboCancelTime; }
	}
	protected float _comboCancelTime;

	protected float _adjustDefense;
	public float adjustOffense
	{
		get { return _adjustOffense; }
	}
	protected float _adjustOffense;
	protected float _adjustAttackSpeed;
	protected float _adjustAttackArea;
	protected float _adjustAttackKnockBack;
	/// <summary>
	/// Extra combo steps: the combo level, plus POWERUP_COMBO while power-up is active.
	/// </summary>
	protected int _adjustCombo;



	private void Awake()
	{

	}

	public virtual void init( int levelDefense, int levelOffense, int levelAttackSpeed, int levelAttackArea, int levelAttackKnockBack, int levelCombo, bool autoAttack )
	{
		_levelDefense = levelDefense;
		_levelOffense = levelOffense;
		_levelAttackSpeed = levelAttackSpeed;
		_levelAttackArea = levelAttackArea;
		_levelAttackKnockBack = levelAttackKnockBack;
		_levelCombo = levelCombo;
		_flgAutoAttack = autoAttack;

		initAdjust();

		_objPowerUpEF.SetActive( false );
	}


	private void initAdjust()
	{
		_adjustDefense = LEVELUP_DEFENSE[ _levelDefense ];
		_adjustOffense = LEVELUP_OFFENSE[ _levelOffense ];
		_adjustAttackSpeed = LEVELUP_ATTACK_SPEED[ _levelAttackSpeed ];
		_adjustAttackArea = LEVELUP_ATTACK_AREA[ _levelAttackArea ];
		_adjustAttackKnockBack = LEVELUP_ATTACK_KNOCKBACK[ _levelAttackKnockBack ];
		_adjustCombo = _levelCombo;
	}


	public virtual float attackNormal( int attackStep, Vector3 pos )
	{
		return 0f;
	}


	public virtual float attackNormalPlus( int attackStep, Vector3 pos )
	{
		return 0f;
	}


	public virtual float attackCharge()
	{
		return 0f;
	}


	public virtual float attackSub()
	{
		return 0f;
	}


	public virtual void attackSP()
	{
	}


	public virtual void powerUp_Start()
	{
		// Each powered value is recomputed from the table, not from the current value, so calling
		// powerUp_Start twice does not stack. For example, offense level 2 gives 1.4 × 1.5 = 2.1
		// both times.
		_adjustDefense		= LEVELUP_DEFENSE[ _levelDefense ]			* POWERUP_DEFENSE;
		_adjustOffense		= LEVELUP_OFFENSE[ _levelOffense ]			* POWERUP_OFFENSE;
		_adjustAttackSpeed	= LEVELUP_ATTACK_SPEED[ _levelAttackSpeed ]	* POWERUP_ATTACK_SPEED;
		_adjustAttackArea	= LEVELUP_ATTACK_AREA[ _levelAttackArea ]	* POWERUP_ATTACK_AREA;
		_adjustAttackKnockBack = LEVELUP_ATTACK_KNOCKBACK[ _levelAttackKnockBack ] * POWERUP_ATTACK_KNOCKBACK;
		_adjustCombo		= _levelCombo + POWERUP_COMBO;

		_objPowerUpEF.SetActive( true );
	}


	public virtual void powerUp_End()
	{
		// Ending power-up restores the plain table values and drops every power-up factor,
		// including the extra combo step.
		initAdjust();

		_objPowerUpEF.SetActive( false );
	}

	public void setDead()
	{
		GetComponent<Animator>().SetTrigger( "trgDead" );
	}


	private void OnTriggerEnter2D( Collider2D col ) 
	{
		if ( col.gameObject.tag == "Enemy" )
		{
			GM_Enemy enemy = col.gameObject.GetComponent<GM_Enemy>();
			// The current defense value is passed along, so it is the powered value whenever
			// power-up is active.
			transform.parent.GetComponent<GM_PlayerManager>().onTriggerEnter_Enemy( enemy, _adjustDefense );
		}
		else if ( col.gameObject.tag == "Enemy_Attack" )
		{
			GM_EnemyAttack attack = col.gameObject.GetComponent<GM_EnemyAttack>();
			transform.parent.GetComponent<GM_PlayerManager>().onTriggerEnter_EnemyAttack( attack, _adjustDefense );
		}
		else if ( col.gameObject.tag == "Item_Money" )
		{
			GM_Item item = col.gameObject.GetComponent<GM_Item>();
			transform.parent.GetComponent<GM_PlayerManager>().onTriggerEnter_ItemMoney( item );
		}
		else if ( col.gameObject.tag == "Item_PowerUp" )
		{
			GM_Item item = col.gameObject.GetComponent<GM_Item>();
			transform.parent.GetComponent<GM_PlayerManager>().onTriggerEnter_ItemPowerUp( item );
		}
	}
}
