/*
 * Plays the gameplay sound effects through CMN_AudioPlayer objects, all created in Awake on this
 * GameObject. Knight sounds, witch sounds, money pickup and boss sounds each go to one dedicated
 * player. General player sounds and enemy damage sounds each rotate through a pool of two players.
 * play maps a KIND to its clip and player, while pause and resume act on every player at once.
 */
using UnityEngine;

public class GM_AudioSE : MonoBehaviour {

	/// <summary>
	/// Size of the pool shared by the special attack, charge max, damage, character change and
	/// power-up sounds.
	/// </summary>
	const int NUM_PLAYER_COMMON = 2;

	// 音データ
	public AudioClip _clipEnemyDamage00;
	public AudioClip _clipEnemyDamage01;
	public AudioClip _clipEnemyDamage02;
	
	public AudioClip _clipPlayerAttackSP;
	public AudioClip _clipPlayerKnight_Attack00;
	public AudioClip _clipPlayerKnight_AttackCharge;
	public AudioClip _clipPlayerWitch_Attack00;
	public AudioClip _clipPlayerWitch_AttackCharge;
	public AudioClip _clipPlayerAttack_ChargeMax;
	public AudioClip _clipPlayerDamage;
	public AudioClip _clipPlayerCharaChange;
	public AudioClip _clipPlayerPowerUp;
	public AudioClip _clipPlayerGetMoney00;

	public AudioClip _clipEnemyBossDead00;
	public AudioClip _clipEnemyBossJump00;
	public AudioClip _clipEnemyBossBomb00;
	public AudioClip _clipEnemyBossWarp00;
	public AudioClip _clipEnemyBossFastMove00;
	public AudioClip _clipEnemyBossTransform00;
	public AudioClip _clipEnemyBossLastShout00;

	public enum KIND{
		NONE = 0,

		ENEMY_DAMAGE_00,
		ENEMY_DAMAGE_01,
		ENEMY_DAMAGE_02,
		
		PLAYER_ATTACK_SP,
		PLAYER_KNIGHT_ATTACK_00,
		PLAYER_KNIGHT_ATTACK_CHARGE,
		PLAYER_WITCH_ATTACK_00,
		PLAYER_WITCH_ATTACK_CHARGE,
		PLAYER_ATTACK_CHARGE_MAX,
		PLAYER_DAMAGE,
		PLAYER_CHARA_CHANGE,
		PLAYER_POWERUP,
		PLAYER_GET_MONEY_00,

		ENEMY_BOSS_DEAD_00,
		ENEMY_BOSS_JUMP_00,
		ENEMY_BOSS_BOMB_00,
		ENEMY_BOSS_WARP_00,
		ENEMY_BOSS_FAST_MOVE_00,
		ENEMY_BOSS_TRANSFORM_00,
		ENEMY_BOSS_LAST_SHOUT_00,
	}

	/// <summary>
	/// Pool used in turn by play_PlayerCommon; _indexPlayerCommon is the next slot.
	/// </summary>
	CMN_AudioPlayer[] _plPlayerCommon;

	CMN_AudioPlayer _plPlayerKnight;
	CMN_AudioPlayer _plPlayerWitch;
	CMN_AudioPlayer _plPlayerGetMoney;

	/// <summary>
	/// Size of the pool shared by all three ENEMY_DAMAGE kinds.
	/// </summary>
	const int NUM_ENEMY_DAMAGE = 2;

	CMN_AudioPlayer[] _plEnemyDamage;

	CMN_AudioPlayer _plEnemyBoss;

	int _indexPlayerCommon;
	int _indexEnemyDamage;

	/// <summary>
	/// Creates every player, so play, pause and resume would meet null references if called before
	/// Awake has run.
	/// </summary>
	void Awake()
	{
		_plPlayerCommon = new CMN_AudioPlayer[ NUM_PLAYER_COMMON ];
		for( int i=0 ; i<NUM_PLAYER_COMMON ; i++ ){
			_plPlayerCommon[i] = new CMN_AudioPlayer();
			_plPlayerCommon[i].init( this.gameObject, null, false);
		}
		
		_plPlayerKnight = new CMN_AudioPlayer();
		_plPlayerKnight.init( this.gameObject, null, false);

		_plPlayerWitch = new CMN_AudioPlayer();
		_plPlayerWitch.init( this.gameObject, null, false);

		_plPlayerGetMoney = new CMN_AudioPlayer();
		_plPlayerGetMoney.init( this.gameObject, null, false);

		
		_plEnemyDamage = new CMN_AudioPlayer[ NUM_ENEMY_DAMAGE ];
		for( int i=0 ; i<NUM_ENEMY_DAMAGE ; i++ ){
			_plEnemyDamage[i] = new CMN_AudioPlayer();
			_plEnemyDamage[i].init( this.gameObject, null, false);
		}
		
		_plEnemyBoss = new CMN_AudioPlayer();
		_plEnemyBoss.init( this.gameObject, null, false);

		_indexPlayerCommon = 0;
		// The damage pool starts at its second slot, so with two slots the first three hits use
		// slots 1, 0, 1.
		_indexEnemyDamage = 1;
	}

	public void play( KIND kind )
	{
		// NONE, and any value not listed, plays nothing.
		switch( kind ){
		case KIND.ENEMY_DAMAGE_00:		play_EnemyDamage( _clipEnemyDamage00 );		break;
		case KIND.ENEMY_DAMAGE_01:		play_EnemyDamage( _clipEnemyDamage01 );		break;
		case KIND.ENEMY_DAMAGE_02:		play_EnemyDamage( _clipEnemyDamage02 );		break;

		case KIND.PLAYER_ATTACK_SP:
			play_PlayerCommon( _clipPlayerAttackSP );
			break;

		// Both knight clips go to the same single player, and the witch clips likewise share
		// theirs.
		case KIND.PLAYER_KNIGHT_ATTACK_00:
			_plPlayerKnight.play( _clipPlayerKnight_Attack00 );
			break;
		case KIND.PLAYER_KNIGHT_ATTACK_CHARGE:
			_plPlayerKnight.play( _clipPlayerKnight_AttackCharge );
			break;
			
		case KIND.PLAYER_WITCH_ATTACK_00:
			_plPlayerWitch.play( _clipPlayerWitch_Attack00 );
			break;
		case KIND.PLAYER_WITCH_ATTACK_CHARGE:
			_plPlayerWitch.play( _clipPlayerWitch_AttackCharge );
			break;

		case KIND.PLAYER_ATTACK_CHARGE_MAX:		play_PlayerCommon( _clipPlayerAttack_ChargeMax );		break;

		case KIND.PLAYER_DAMAGE:				play_PlayerCommon( _clipPlayerDamage );					break;
		case KIND.PLAYER_CHARA_CHANGE:			play_PlayerCommon( _clipPlayerCharaChange );			break;
		case KIND.PLAYER_POWERUP:				play_PlayerCommon( _clipPlayerPowerUp );				break;

		case KIND.PLAYER_GET_MONEY_00:
			_plPlayerGetMoney.play( _clipPlayerGetMoney00 );
			break;

		// Every boss sound goes to the one boss player.
		case KIND.ENEMY_BOSS_DEAD_00:
			_plEnemyBoss.play( _clipEnemyBossDead00 );
			break;
			
		case KIND.ENEMY_BOSS_JUMP_00:
			_plEnemyBoss.play( _clipEnemyBossJump00 );
			break;
			
		case KIND.ENEMY_BOSS_BOMB_00:
			_plEnemyBoss.play( _clipEnemyBossBomb00 );
			break;
			
		case KIND.ENEMY_BOSS_WARP_00:
			_plEnemyBoss.play( _clipEnemyBossWarp00 );
			break;
			
		case KIND.ENEMY_BOSS_FAST_MOVE_00:
			_plEnemyBoss.play( _clipEnemyBossFastMove00 );
			break;
			
		case KIND.ENEMY_BOSS_TRANSFORM_00:
			_plEnemyBoss.play( _clipEnemyBossTransform00 );
			break;

		case KIND.ENEMY_BOSS_LAST_SHOUT_00:
			_plEnemyBoss.play( _clipEnemyBossLastShout00 );
			break;
		}
	}

	/// <summary>
	/// Plays on the current slot, then advances and wraps at NUM_PLAYER_COMMON, so with two slots
	/// successive calls use 0, 1, 0, 1. play_EnemyDamage works the same way on its own pool.
	/// </summary>
	void play_PlayerCommon( AudioClip clip )
	{
		_plPlayerCommon[ _indexPlayerCommon ].play( clip );

		_indexPlayerCommon++;
		
		if( _indexPlayerCommon >= NUM_PLAYER_COMMON ){
			_indexPlayerCommon = 0;
		}
	}

	void play_EnemyDamage( AudioClip clip )
	{
		_plEnemyDamage[ _indexEnemyDamage ].play( clip );
		
		_indexEnemyDamage++;
		
		if( _indexEnemyDamage >= NUM_ENEMY_DAMAGE ){
			_indexEnemyDamage = 0;
		}
	}

	/// <summary>
	/// Pauses every player, pooled ones included; resume mirrors this.
	/// </summary>
	public void pause()
	{
		_plPlayerKnight.pause();
		_plPlayerWitch.pause();
		_plPlayerGetMoney.pause();

		_plEnemyBoss.pause();

		for( int i=0 ; i<NUM_PLAYER_COMMON ; i++ ){	_plPlayerCommon[i].pause();	}

		for( int i=0 ; i<NUM_ENEMY_DAMAGE ; i++ ){	_plEnemyDamage[i].pause();	}
	}

	public void resume()
	{
		_plPlayerKnight.resume();
		_plPlayerWitch.resume();
		_plPlayerGetMoney.resume();

		_plEnemyBoss.resume();

		for( int i=0 ; i<NUM_PLAYER_COMMON ; i++ ){	_plPlayerCommon[i].resume();	}
		
		for( int i=0 ; i<NUM_ENEMY_DAMAGE ; i++ ){	_plEnemyDamage[i].resume();	}
	}
}
