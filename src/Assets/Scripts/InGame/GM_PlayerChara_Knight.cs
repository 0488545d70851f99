/*
 * Melee character. Each attack method spawns a stationary attack prefab at the knight's position,
 * scales its damage, size and knockback by the current values, plays a sound, and returns the wait
 * before the next attack. Normal attacks pick a prefab by step and use the longer end wait on the
 * combo's final step. Sub attacks alternate between two prefabs. The combo length is recomputed
 * whenever power-up starts or ends.
 */
using UnityEngine;

public class GM_PlayerChara_Knight : GM_PlayerChara
{
	private const int ATTACK_MAX_COMBO = 4;
	private const float ATTACK_INTERVAL = 0.5f;
	private const float END_ATTACK_WAIT = 0.8f;
	private const int SUB_ATTACK_COMBO = 2;

	public Sprite _sprChargeAura;
	public GameObject _pfAttackCharge;
	public GameObject _pfAttackNormal1;
	public GameObject _pfAttackNormal2;
	public GameObject _pfAttackNormal3;
	public GameObject _pfAttackNormal4;
	public GameObject _pfAttackNormal5;
	public GameObject _pfAttackNormal6;
	public GameObject _pfAttackNormal7;
	public GameObject _pfAttackSub1;
	public GameObject _pfAttackSub2;
	public GameObject _pfAttackSP;

	private int _subAttackStep = 0;



	public override void init( int levelDefense, int levelOffense, int levelAttackSpeed, int levelAttackArea, int levelAttackKnockBack, int levelCombo, bool autoAttack )
	{
		base.init( levelDefense, levelOffense, levelAttackSpeed, levelAttackArea, levelAttackKnockBack, levelCombo, autoAttack );

		// Four base steps plus one per combo level; for example, level 2 gives a six-step combo.
		_attackCombo = ATTACK_MAX_COMBO + _levelCombo;
		// Reads the table directly, so this keeps the unpowered figure during power-up. Attack
		// speed level 5 gives 0.8 − 0.1 = 0.7.
		_comboCancelTime = END_ATTACK_WAIT - LEVELUP_ATTACK_SPEED[ levelAttackSpeed ];
		_subAttackStep = 0;
	}


	public override float attackNormal( int attackStep, Vector3 pos )
	{
		GameObject attackBase;
		switch ( attackStep )
		{
			// Step 1, and any step outside 2 to 7, uses the first prefab.
			default : attackBase = _pfAttackNormal1; break;
			case 2	: attackBase = _pfAttackNormal2; break;
			case 3	: attackBase = _pfAttackNormal3; break;
			case 4	: attackBase = _pfAttackNormal4; break;
			case 5	: attackBase = _pfAttackNormal5; break;
			case 6	: attackBase = _pfAttackNormal6; break;
			case 7	: attackBase = _pfAttackNormal7; break;
		}
		GameObject attack = Instantiate( attackBase );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, 0f, 0f );
		// Damage is floored after scaling: a base of 3 with offense 1.4 gives floor(4.2) = 4.
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		attack.transform.localScale = new Vector3( _adjustAttackArea, _adjustAttackArea );
		cls._backPower += _adjustAttackKnockBack;
		
		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_KNIGHT_ATTACK_00 );
		
		// With a speed value of 0.1, mid-combo steps wait 0.4 and the step equal to _attackCombo
		// waits 0.7.
		float result = ATTACK_INTERVAL - _adjustAttackSpeed;
		if ( attackStep == _attackCombo )
		{
			result = END_ATTACK_WAIT - _adjustAttackSpeed;
		}

		return result;
	}


	public override float attackCharge()
	{
		GameObject attack = Instantiate( _pfAttackCharge );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, 0f, 0f );
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		attack.transform.localScale = new Vector3( _adjustAttackArea, _adjustAttackArea );
		cls._backPower += _adjustAttackKnockBack;

		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_KNIGHT_ATTACK_CHARGE );
		
		return END_ATTACK_WAIT - _adjustAttackSpeed;
	}


	public override float attackSub()
	{
		GameObject attackBase;
		switch ( _subAttackStep )
		{
			default	: attackBase = _pfAttackSub1; break;
			case 1	: attackBase = _pfAttackSub2; break;
		}
		GameObject attack = Instantiate( attackBase );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, 0f, 0f );
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		attack.transform.localScale = new Vector3( _adjustAttackArea, _adjustAttackArea );
		cls._backPower += _adjustAttackKnockBack;
		
		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_KNIGHT_ATTACK_00 );
		
		// The step cycles 0, 1, 0, 1, so the two sub prefabs alternate on each call.
		_subAttackStep++;
		if ( _subAttackStep >= SUB_ATTACK_COMBO )
		{
			_subAttackStep = 0;
		}

		return END_ATTACK_WAIT - _adjustAttackSpeed;
	}


	public override void attackSP()
	{
		// Unlike the other attacks, the special is not rescaled by the area value, and it calls
		// resetSP on the parent manager.
		GameObject attack = Instantiate( _pfAttackSP );
		GM_PlayerAttack cls = attack.GetComponent<GM_PlayerAttack>();
		cls.init( this.transform.position, 0f, 0f );
		cls._damage = (int)Mathf.Floor( (float)cls._damage * _adjustOffense );
		cls._backPower += _adjustAttackKnockBack;

		transform.parent.GetComponent<GM_PlayerManager>().resetSP();

		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.PLAYER_ATTACK_SP );
	}


	public override void powerUp_Start()
	{
		base.powerUp_Start();
		// During power-up the combo becomes 4 + combo level + 1.
		_attackCombo = ATTACK_MAX_COMBO + _adjustCombo;

	}


	public override void powerUp_End()
	{
		base.powerUp_End();
		_attackCombo = ATTACK_MAX_COMBO + _adjustCombo;
	}
}
