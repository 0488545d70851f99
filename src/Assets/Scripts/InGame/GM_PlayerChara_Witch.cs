/*
 * Ranged character that always starts with auto attack on, whatever the caller passes. Normal
 * attacks fire a fan of moving bombs whose count grows with the combo value. Normal-plus attacks
 * fire a row of straight shots spread sideways, and charge fires one faster shot. Sub attacks fire
 * one bomb whose side alternates. The normal and sub paths share _flgChangeAttackRot, so either
 * one can flip the side the other uses next. Every method returns the wait before the next attack.
 */
using UnityEngine;

public class GM_PlayerChara_Witch : GM_PlayerChara
{
	private const float ATTACK_INTERVAL = 1f;
	private const float ATTACK_PLUS_INTERVAL = 0.2f;
	private const float SPEED_ATTACK_NORMAL = 0.4f;
	private const float SPEED_ATTACK_CHARGE = 0.6f;

	public Sprite _sprChargeAura;
	public GameObject _pfAttackCharge;
	public GameObject _pfAttackShoot;
	public GameObject _pfAttackBomb;
	public GameObject _pfAttackSP;

	/// <summary>
	/// The row is the combo value and the column is the shot index; row n lists the sideways
	/// offsets of its first n + 1 shots. Row 2, for example, fires at 0, −0.6 and +0.6. Rows exist
	/// only for combo values 0 to 3.
	/// </summary>
	private readonly float[ , ] POS_X_ATTACK = new float[ 4, 4 ] {	{ 0f, 0f, 0f, 0f },
																	{ -0.3f, 0.3f, 0f, 0f },
																	{ 0f, -0.6f, 0.6f, 0f },
																	{ -0.3f, 0.3f, -0.9f, 0.9f } };
	/// <summary>
	/// Angles are in degrees from straight up, as GM_PlayerAttack.init reads them.
	/// </summary>
	private readonly float[] BOMB_ROT = new float[] { 0f, 40f, -40f };
	private readonly float[] BOMB_ROT_SUB = new float[] { 60f, -60f };

	private bool _flgChangeAttackRot;



	public override void init( int levelDefense, int levelOffense, int levelAttackSpeed, int levelAttackArea, int levelAttackKnockBack, int levelCombo, bool autoAttack )
	{
		base.init( levelDefense, levelOffense, levelAttackSpeed, levelAttackArea, levelAttackKnockBack, levelCombo, true );
		_flgChangeAttackRot = false;
	}


	public override float attackNormal( int attackStep, Vector3 pos )
	{
		int doLoop = _adjustCombo;
		// Fires combo + 1 bombs, capped at three by the break. A combo value of 0 gives one
		// straight bomb, and 2 or more gives bombs at 0°, 40° and −40°.
		for ( int i = 0; i <= doLoop; i++ )
		{
			if ( i >= BOMB_ROT.Length )
			{
				break;
			}
			float r = BOMB_ROT[ i ];
			// With exactly two bombs, the second one alternates between 40° and −40° on successive
			// calls.
			if ( doLoop == 1 && i == 1 )
			{
				if ( _flgChangeAttackRot == true )
				{
					r = BOMB_ROT[ 2 ];
				}
				_flgChangeAttackRot = !_flgChangeAttackRot;
			}

			GameObject attack = Instantiate( _pfAttackBomb );
			GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
			cls.init( this.transform.position, SPEED_ATTACK_NORMAL, r );
			cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
			attack.transform.localScale = new Vector3( _adjustAttackArea, _adjustAttackArea );
			cls._backPower += _adjustAttackKnockBack;
		}
		
		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_WITCH_ATTACK_00 );
		
		float result = ATTACK_INTERVAL - _adjustAttackSpeed;
		return result;
	}


	public override float attackNormalPlus( int attackStep, Vector3 pos )
	{
		int doLoop = _adjustCombo;
		for ( int i = 0; i <= doLoop; i++ )
		{
			float x = this.transform.position.x + POS_X_ATTACK[ _adjustCombo, i ];
			Vector3 posAttack = new Vector3( x, this.transform.position.y );

			GameObject attack = Instantiate( _pfAttackShoot );
			GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
			cls.init( posAttack, SPEED_ATTACK_NORMAL, 0f );
			cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
			// These shots use the unpowered area table value instead of _adjustAttackArea, so
			// power-up does not enlarge them. They also receive a third of the knockback bonus.
			float scale = LEVELUP_ATTACK_AREA[ _levelAttackArea ];
			attack.transform.localScale = new Vector3( scale, scale );
			cls._backPower += _adjustAttackKnockBack / 3f;
		}

		// Uses half the speed bonus: a speed value of 0.1 gives 0.2 − 0.05 = 0.15.
		float result = ATTACK_PLUS_INTERVAL - _adjustAttackSpeed / 2f;
		return result;
	}


	public override float attackCharge()
	{
		GameObject attack = Instantiate( _pfAttackCharge );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, SPEED_ATTACK_CHARGE, 0f );
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		attack.transform.localScale = new Vector3( _adjustAttackArea, _adjustAttackArea );
		cls._backPower += _adjustAttackKnockBack;
		
		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_WITCH_ATTACK_CHARGE );
		
		return ATTACK_INTERVAL - _adjustAttackSpeed;
	}


	public override float attackSub()
	{
		// Alternates between 60° and −60° on each call, starting at 60° after init unless a
		// two-bomb normal attack has flipped the toggle.
		float r = BOMB_ROT_SUB[ 0 ];
		if ( _flgChangeAttackRot == true )
		{
			r = BOMB_ROT_SUB[ 1 ];
		}
		_flgChangeAttackRot = !_flgChangeAttackRot;

		GameObject attack = Instantiate( _pfAttackBomb );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, SPEED_ATTACK_NORMAL, r );
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		attack.transform.localScale = new Vector3( _adjustAttackArea, _adjustAttackArea );
		cls._backPower += _adjustAttackKnockBack;
		
		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_WITCH_ATTACK_00 );
		
		float result = ATTACK_INTERVAL - _adjustAttackSpeed;
		return result;
	}


	public override void attackSP()
	{
		GameObject attack = Instantiate( _pfAttackSP );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, 0f, 0f );
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		cls._backPower += _adjustAttackKnockBack;

		transform.parent.GetComponent<GM_PlayerManager>().resetSP();

		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_ATTACK_SP );
	}
}
