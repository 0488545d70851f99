/*
 * Runs a boss that scrolls down to STOP_POS_Y with its collider off. It then stops the player's
 * scrolling, places a magic square at each minion spawn point and stays in SHOOT until it dies. In
 * SHOOT each update call moves it along an ellipse, fires an aimed three-way volley every
 * ATTACK_TIME and summons a minion every SPAWN_TIME. _action picks the routine for each call, and
 * both timers carry over any overshoot. Death restores the player's speed, clears bullets through
 * a reset prefab and destroys the magic squares.
 */
using UnityEngine;

/// <summary>
/// ボス敵（クリスタル）クラス
/// </summary>
public class GM_Enemy_Boss_Crystal10 : GM_Enemy {

	/// <summary>
	/// 行動の種類
	/// </summary>
	public enum ACTION
	{
		/// <summary>
		/// Entry phase: the boss descends with the scroll amount and cannot be hit until it reaches
		/// STOP_POS_Y.
		/// </summary>
		IN,			// 移動
		/// <summary>
		/// Final phase: update_ActionShoot never changes _action, so the boss stays here until it
		/// dies.
		/// </summary>
		SHOOT		// 攻撃
	}

	//--------------------------------------------------------------------------
	// 定数
	//--------------------------------------------------------------------------
	private const float MOVE_SPEED = 0.05f;			// 移動速度
	/// <summary>
	/// Y where the entry ends, and also the top point of the ellipse, so rotation 0 continues from
	/// the stop position without a jump.
	/// </summary>
	private const float STOP_POS_Y = 3.2f;			// 停止する座標

	/// <summary>
	/// Half-sizes of the elliptical path: x swings between -2.0 and 2.0, and y runs from STOP_POS_Y
	/// down to 3.2 - 2 * 1.25 = 0.7.
	/// </summary>
	private const float MOVE_AREA_X = 2.0f;			// 移動範囲（X)
	private const float MOVE_AREA_Y = 1.25f;		// 移動範囲（Y)
	/// <summary>
	/// Degrees added per update call rather than per second, so one lap takes 360 / 1.5 = 240
	/// calls.
	/// </summary>
	private const float MOVE_ROT_SPEED = 1.5f;		// 回転速度

	/// <summary>
	/// Seconds from _timeState, which is set by the base class, until the object is flagged for
	/// deletion.
	/// </summary>
	private const float DEAD_TIME = 2.7f;			// 死亡する時間

	//--------------------------------------------------------------------------
	// 攻撃に関する定数
	//--------------------------------------------------------------------------
	private const float ATTACK_TIME = 1.5f;			// 攻撃する間隔
	private const float ATTACK_SPEED = 0.1f;		// 攻撃の移動速度
	/// <summary>
	/// Offset of the two side bullets from the aimed one.
	/// </summary>
	private const float ATTACK_ROT = 30.0f;			// 拡散弾の角度

	private const float SPAWN_TIME = 0.4f;			// ザコ敵を発生させる間隔

	/// <summary>
	/// Each row is an (x, y) spawn point; index i also selects SPAWN_ZAKO_KIND[i], so that array
	/// needs at least as many entries as there are rows.
	/// </summary>
	private readonly float[,] SPAWN_ZAKO_POS = new float[,]
	{
		{ 0.0f, 2.0f },
		{ -1.2f, 4.0f },
		{ -2.7f, 3.0f },
		{ 1.2f, 4.0f },
		{ 2.7f, 3.0f },
	};
	
	private readonly GM_EnemyList.ENEMY[] SPAWN_ZAKO_KIND = new GM_EnemyList.ENEMY[]
	{
		GM_EnemyList.ENEMY.BOSS_CRYSTAL_11,
		GM_EnemyList.ENEMY.BOSS_CRYSTAL_11,
		GM_EnemyList.ENEMY.BOSS_CRYSTAL_11,
		GM_EnemyList.ENEMY.BOSS_CRYSTAL_11,
		GM_EnemyList.ENEMY.BOSS_CRYSTAL_11,
	};

	//--------------------------------------------------------------------------
	// インスペクター設定項目 public
	//--------------------------------------------------------------------------
	public GameObject _objBody;				// 本体オブジェクト
	public GameObject _objDeadEF00;			// 死亡エフェクト
	public GameObject _objDeadEF01;			// 死亡エフェクト
	public GameObject _pfAttack;			// 弾プレハブ
	public GameObject _pfMagicSquare;		// 魔法陣プレハブ
	public GameObject _pfResetAttack;		// リセット時に敵弾を消す
	
	//--------------------------------------------------------------------------
	// メンバ変数
	//--------------------------------------------------------------------------
	private ACTION _action;					// 行動の種類;
	/// <summary>
	/// Start of the current attack interval; the spawn timer below works the same way.
	/// </summary>
	private float _attackTime;
	private float _spawnTime;
	private float _moveRot;
	/// <summary>
	/// Stored as a float but compared with int indices; -1 means there is no previous spawn, so the
	/// first roll is always accepted.
	/// </summary>
	private float _spawnIndexBefore;		// 前回の座標番号

	// 所得するもの
	private GameObject[] _listMagicSquare;

	/// <summary>
	/// Found by the name "objEnemy" in init; every bullet and minion this boss creates goes through
	/// it.
	/// </summary>
	private GM_EnemyManager _clsEnemy;
	private GM_BossStatus _clsStatusUI;

	/// <summary>
	/// Starts in IN with the collider off, and seeds the boss HP gauge with the current _life.
	/// </summary>
	public override void init( float x, float y )
	{
		base.init( x, y );

		_action = ACTION.IN;
		_attackTime = Time.time;
		_spawnTime = Time.time;
		GetComponent<Collider2D>().enabled = false;

		GameObject obj = GameObject.Find( "objEnemy" );
		_clsEnemy = obj.GetComponent<GM_EnemyManager>();

		_clsStatusUI = GameObject.Find( "BossStatus" ).GetComponent<GM_BossStatus>();
		_clsStatusUI.init( _life );
	}

	/// <summary>
	/// Action logic is skipped in DEAD, while depth and the HP gauge are still refreshed on every
	/// call.
	/// </summary>
	public override void update( float move )
	{
		base.update( move );

		switch( _state ){
		case STATE.DEAD:
			break;
		default:
			switch( _action ){
			case ACTION.IN:
				update_ActionIn( move );
				break;
			case ACTION.SHOOT:
				update_ActionShoot();
				break;
			}
			break;
		}

		changePositionZ();

		_clsStatusUI.update( _life );
	}
	
	protected override void updateMove( float move )
	{
		// 本体で処理を行うため、継承先での処理は無し
	}

	/// <summary>
	/// Forces a white tint on each call; after DEAD_TIME it flags deletion, closes the gauge and
	/// undoes the player stop set when the entry ended.
	/// </summary>
	protected override void updateDead( float move )
	{
		// 色合い調整
		setColor( 1.0f, 1.0f, 1.0f );

		if( Time.time - _timeState >= DEAD_TIME ){
			_flgDel = true;
			_clsStatusUI.end();

			// プレイヤーの移動を元に戻す
			GameObject obj = GameObject.Find( "objPlayer" );
			GM_PlayerManager cls = obj.GetComponent<GM_PlayerManager>();
			cls.setSpeed_Normal();
		}
	}

	/// <summary>
	/// 移動
	/// </summary>
	private void update_ActionIn( float move )
	{
		movePosition( 0.0f, -move );

		// Runs once: the first call at or below STOP_POS_Y sets up the fight.
		if( transform.position.y <= STOP_POS_Y ){
			_action = ACTION.SHOOT;
			_attackTime = Time.time;
			_spawnTime = Time.time;
			_moveRot = 0.0f;
			_spawnIndexBefore = -1;

			// Snaps to the exact stop Y so the ellipse starts at its top point.
			setPositionY( STOP_POS_Y );
			GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager>().setSpeed_Stop();
			// The boss can only be hit from here on.
			GetComponent<Collider2D>().enabled = true;

			int num = SPAWN_ZAKO_POS.GetLength( 0 );

			_listMagicSquare = new GameObject[ num ];

			for( int i = 0; i < num; i++ ){
				GameObject obj = Instantiate( _pfMagicSquare );
				// One magic square per spawn point at a fixed z of 700; they stay until
				// setDeadAnime destroys them.
				obj.transform.position = new Vector3( SPAWN_ZAKO_POS[ i, 0 ], SPAWN_ZAKO_POS[ i, 1 ], 700.0f );
				_listMagicSquare[ i ] = obj;
			}
		}
	}

	private void update_ActionShoot()
	{
		// Example: at _moveRot 90, x = 2.0 and y = 3.2 - 1.25 + 0 = 1.95; at 180, x = 0 and y =
		// 0.7.
		float rot = _moveRot * Mathf.Deg2Rad;

		float x = MOVE_AREA_X * Mathf.Sin( rot );
		float y = STOP_POS_Y - MOVE_AREA_Y + MOVE_AREA_Y * Mathf.Cos( rot );
		float z = getPositionZ( y - _anchorPoint.y );
		
		setPosition( x, y, z );

		_moveRot = getDeg360( _moveRot + MOVE_ROT_SPEED );

		// 攻撃
		float timeAttack = Time.time - _attackTime;

		// If the player is straight below, ang is -90, so the bullets go at -90, -60 and -120
		// degrees.
		if( timeAttack >= ATTACK_TIME ){
			Vector3 posPlayer = GameObject.Find( "objPlayer" ).transform.position;

			float difx = posPlayer.x - transform.position.x;
			float dify = posPlayer.y - transform.position.y;
			float ang = Mathf.Atan2( dify, difx ) * Mathf.Rad2Deg;

			_clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, ang );
			_clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, ang + ATTACK_ROT );
			_clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, ang - ATTACK_ROT );

			// Carries the overshoot: if timeAttack was 1.52, _attackTime becomes now - 0.02, and
			// the next volley comes 1.48 s later.
			_attackTime = Time.time - ( timeAttack - ATTACK_TIME );
		}

		// ザコ敵出現
		float timeSpawn = Time.time - _spawnTime;

		if( timeSpawn >= SPAWN_TIME ){
			// 同じ座標が連続しないように再ランダム
			int index = 0;

			do{
				// The int overload of Random.Range excludes the upper bound, giving 0 to 4;
				// rerolling keeps the same point from being picked twice in a row.
				index = Random.Range( 0, SPAWN_ZAKO_POS.GetLength( 0 ) );
			}while( index == _spawnIndexBefore );

			_spawnIndexBefore = index;

			// Minions appear 0.3 below their spawn point.
			_clsEnemy.createChara( SPAWN_ZAKO_KIND[ index ], SPAWN_ZAKO_POS[ index, 0 ], SPAWN_ZAKO_POS[ index, 1 ] - 0.3f );
			_spawnTime = Time.time - ( timeSpawn - SPAWN_TIME );
		}
	}

	protected override void setColor( float r, float g, float b )
	{
		// Only the body sprite is tinted, and alpha is always 1.
		_objBody.GetComponent<SpriteRenderer>().material.color = new Color( r, g, b, 1.0f );
	}
	
	protected override void setDeadAnime()
	{
		// 回転を元に戻す
		setRotation( 0.0f );

		_objBody.GetComponent<Animator>().SetTrigger( "trgDead" );
		_objDeadEF00.GetComponent<Animator>().SetTrigger( "trgPlay" );
		_objDeadEF01.GetComponent<Animator>().SetTrigger( "trgPlay" );

		// 弾を消す
		GameObject objReset = Instantiate( _pfResetAttack );
		GM_PlayerAttack cls = objReset.GetComponent<GM_PlayerAttack>();
		// The reset prefab starts at the boss position with zero speed and angle.
		cls.init( transform.position, 0.0f, 0.0f );

		// 魔法陣消す
		int num = _listMagicSquare.GetLength( 0 );
		
		// Destroys the magic squares created when the entry ended.
		for( int i = 0; i < num; i++ ){
			Destroy( _listMagicSquare[ i ] );
		}

		// 音再生
		GM_AudioSE se = GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>();
		se.play( GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00 );
	}
}
