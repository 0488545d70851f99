/*
 * One player attack object. init places it relative to the player, or at the absolute offset for
 * the ALL kind, and turns a speed and angle into a per-frame step. Each frame, Update runs the
 * behaviour for its kind and destroys the object once it leaves the play box or its animator flag
 * turns on. Hits reported by the child area script apply damage, knockback and camera shake to
 * live enemies. Attacks flagged _killAttack also remove enemy attacks they touch.
 */
using UnityEngine;

public class GM_PlayerAttack : CMN_ObjectBase
{
	public enum KIND
	{
		SLASH,
		SHOOT_LIGHT,
		SHOOT_HEAVY,
		SHOOT_WITCH_BOMB,
		ALL	,
	}

	/// <summary>
	/// Half-width and half-height of the box; moving shots outside it are destroyed.
	/// </summary>
	private const float DESTROY_POS_X = 4.2f;
	private const float DESTROY_POS_Y = 7f;
	private const float MOVE_SPEED_NORMAL = 0f;

	public KIND _kind;
	public CMN_AnimatorFlag _clsAnime;
	public GM_AudioSE.KIND _soundDamage;

	public float _backPower;
	public int _backTime;
	public float _shakePower;
	public int _shakeTime;

	private Vector3 _playerPos;
    public Vector2 _posOffset = new Vector2(0f,0f);

    private Vector2 _vecMove;
	public int _damage = 1;
	/// <summary>
	/// Set on the first hit that plays a sound. This makes bombs and sound-playing attacks play
	/// their hit sound at most once, and makes a bomb stop and trigger its blast only once.
	/// </summary>
	private bool _flgHit;
	public bool _killAttack;



	private void Awake()
	{
	}


	public void init( Vector3 playerPos, float speed, float rot )
	{
		_playerPos = playerPos;
		_flgHit = false;

		// The angle is in degrees from the +Y axis toward +X. rot 0 gives (0, speed), and rot 90
		// gives (speed, 0). rot 40 with speed 0.4 gives about (0.257, 0.306).
		float rad = rot * Mathf.Deg2Rad;
		_vecMove = new Vector2( speed * Mathf.Sin( rad ), speed * Mathf.Cos( rad )  );

		if ( _kind == KIND.ALL )
		{
			setPosition( _posOffset.x, _posOffset.y );
		}
		else
		{
			setPosition( _playerPos.x + _posOffset.x, _playerPos.y + _posOffset.y );
		}
	}
	

	public void Update()
	{
		// Skips all movement and destroy checks while the time scale is zero.
		if ( Time.timeScale == 0f )
		{
			return;
		}

		switch ( _kind )
		{
			case KIND.SLASH				: update_SlashAttack(); break;
			case KIND.SHOOT_LIGHT		: update_ShootLightAttack(); break;
			case KIND.SHOOT_HEAVY		: update_ShootHeavyAttack(); break;
			case KIND.SHOOT_WITCH_BOMB	: update_ShootBombAttack(); break;
			case KIND.ALL				: update_All(); break;
		}
	}


	public void update_SlashAttack()
	{
		if ( _clsAnime.flgOn == true )
		{
			Destroy( this.gameObject );
		}
	}


	public void update_ShootLightAttack()
	{
		addPosition( _vecMove.x, _vecMove.y );

		if ( transform.position.x <= -DESTROY_POS_X || transform.position.x > DESTROY_POS_X || transform.position.y <= -DESTROY_POS_Y || transform.position.y > DESTROY_POS_Y )
		{
			Destroy( this.gameObject );
		}
	}


	public void update_ShootHeavyAttack()
	{
		addPosition( _vecMove.x, _vecMove.y );

		if ( transform.position.x <= -DESTROY_POS_X || transform.position.x > DESTROY_POS_X || transform.position.y <= -DESTROY_POS_Y || transform.position.y > DESTROY_POS_Y )
		{
			Destroy( this.gameObject );
		}
	}


	public void update_ShootBombAttack()
	{
		addPosition( _vecMove.x, _vecMove.y );

		if ( transform.position.x <= -DESTROY_POS_X || transform.position.x > DESTROY_POS_X || transform.position.y <= -DESTROY_POS_Y || transform.position.y > DESTROY_POS_Y )
		{
			Destroy( this.gameObject );
		}
		else if ( _clsAnime.flgOn == true )
		{
			Destroy( this.gameObject );
		}
	}


	public void update_All()
	{
		if ( _clsAnime.flgOn == true )
		{
			Destroy( this.gameObject );
		}
	}


	public void onTriggerEnter_Enemy( GM_Enemy enemy )
	{
		if ( enemy.getState() == GM_Enemy.STATE.DEAD )
		{
			return;
		}

		bool flgDel = true;
		// ALL-kind attacks pass false as the last argument of setDamage; every other kind passes
		// true.
		if ( _kind == KIND.ALL )
		{
			flgDel = false;
		}
		enemy.setDamage( _playerPos, _damage, _backPower, _backTime, flgDel );
		GameObject.Find( "objCameraControl" ).GetComponent<GM_CameraControl>().shake( _shakePower, _shakeTime );
		if ( _kind == KIND.SHOOT_LIGHT )
		{
			// A light shot is destroyed on its first hit on a live enemy. Unity defers Destroy to
			// the end of the frame, so the sound call after it still runs.
			Destroy( this.gameObject );
			GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( _soundDamage );
		}
		else if ( _kind == KIND.SHOOT_WITCH_BOMB && _flgHit == false )
		{
			_flgHit = true;
			// Zeroing the step holds the bomb in place while the blast animation plays.
			// update_ShootBombAttack destroys it once the animator flag turns on.
			_vecMove.x = 0f;
			_vecMove.y = 0f;
			_clsAnime.gameObject.GetComponent<Animator>().SetTrigger( "trgBomb" );
			GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( _soundDamage );
		}
		else if ( _soundDamage != GM_AudioSE.KIND.NONE && _flgHit == false )
		{
			_flgHit = true;
			GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( _soundDamage );
		}
	}


	public void onTriggerEnter_EnemyAttack( GM_EnemyAttack attack )
	{
		if ( _killAttack == false )
		{
			return;
		}

		attack.delete();
	}
}
