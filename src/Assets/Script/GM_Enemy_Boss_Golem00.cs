/*
 * Runs a boss that scrolls down to STOP_POS_Y, snaps there and becomes hittable. It then keeps
 * descending, alternating an eight-way spread with a single aimed shot. On reaching JUMP_POS_Y it
 * runs a timed jump: it becomes unhittable, homes on the player for JUMP_MOVE_TIME, lands and
 * returns to SHOOT. _action picks one update_Action method per update call, and _stopTime marks
 * when the current timed phase began. Bullets go through the GM_EnemyManager on the parent
 * transform, and the player and the sound object are looked up by name.
 */
using UnityEngine;

/// <summary>
/// ボス敵（ゴーレム）クラス
/// </summary>
public class GM_Enemy_Boss_Golem00 : GM_Enemy {

	/// <summary>
	/// 行動の種類
	/// </summary>
	public enum ACTION
	{
		IN,				// 出現
		SHOOT,			// 攻撃
		/// <summary>
		/// Still descending and hittable while it waits JUMP_READY_TIME.
		/// </summary>
		JUMP_READY,		// 跳びかかりの準備
		/// <summary>
		/// Unhittable and not moving while the jump animation starts.
		/// </summary>
		JUMP_START,		// 跳びかかり開始
		/// <summary>
		/// Unhittable and homing on the player.
		/// </summary>
		JUMP_MOVE,		// 跳びかかり移動
		/// <summary>
		/// Unhittable and stopped until the jump animation is switched off.
		/// </summary>
		JUMP_WAIT,		// 跳びかかり終了前の待ち時間
		/// <summary>
		/// Short pause before the collider returns and shooting resumes.
		/// </summary>
		JUMP_END,		// 跳びかかり終了
	}

	//--------------------------------------------------------------------------
	// 定数
	//--------------------------------------------------------------------------
	private const float ATTACK_TIME = 0.8f;			// 攻撃する間隔
	private const float ATTACK_SPEED = 0.1f;		// 攻撃の移動速度

	private const float STOP_POS_Y = 3.3f;			// 停止する座標
	/// <summary>
	/// Reaching this Y during SHOOT starts the jump sequence.
	/// </summary>
	private const float JUMP_POS_Y = -2.0f;			// 跳びかかりを開始する座標

	// 跳びかかり
	private const float JUMP_READY_TIME = 1.0f;		// 跳びかかるまでの準備する時間
	/// <summary>
	/// Each duration is measured from _stopTime; a full jump from READY back to SHOOT takes 1.0 +
	/// 1.0 + 2.0 + 0.5 + 0.08 = 4.58 s.
	/// </summary>
	private const float JUMP_START_TIME = 1.0f;		// 跳びかかり開始時間
	private const float JUMP_MOVE_TIME = 2.0f;		// 跳びかかり移動時間
	private const float JUMP_WAIT_TIME = 0.5f;		// 跳びかかり終了前の待ち時間
	private const float JUMP_END_TIME = 0.08f;		// 跳びかかり終了時間
	/// <summary>
	/// Distance per update call while homing, not per second.
	/// </summary>
	private const float JUMP_MOVE_SPEED = 0.1f;		// 跳びかかり移動速度

	private const float DEAD_TIME = 2.7f;			// 死亡する時間

	//--------------------------------------------------------------------------
	// インスペクター設定項目 public
	//--------------------------------------------------------------------------
	public GameObject _objBody;				// 本体オブジェクト
	public GameObject _objDeadEF00;			// 死亡エフェクト
	public GameObject _objDeadEF01;			// 死亡エフェクト
	public GameObject _pfAttack;			// 弾プレハブ
	public GameObject _pfResetAttack;		// リセット時に敵弾を消す

	//--------------------------------------------------------------------------
	// メンバ変数
	//--------------------------------------------------------------------------
	private ACTION _action;					// 行動の種類;
	private float _attackTime;
	/// <summary>
	/// Start time of the current timed phase; it is reset at every transition.
	/// </summary>
	private float _stopTime;
	/// <summary>
	/// false fires the spread and true fires the aimed shot; it is cleared in init and on landing,
	/// so the first volley after entry or after a jump is always the spread.
	/// </summary>
	private bool _flgShoot;					// 交互発射用

	private GM_BossStatus _clsStatusUI;		// HPゲージ

	/// <summary>
	/// Starts in IN with the collider off, so the boss cannot be hit during entry; the gauge is
	/// seeded with _life.
	/// </summary>
	public override void init( float x, float y )
	{
		base.init( x, y );

		_action = ACTION.IN;
		_flgShoot = false;
		GetComponent<Collider2D>().enabled = false;

		_clsStatusUI = GameObject.Find( "BossStatus" ).GetComponent<GM_BossStatus>();
		_clsStatusUI.init( _life );
	}

	/// <summary>
	/// Action logic is skipped in DEAD, while depth and the HP gauge still update on every call.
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
				update_ActionShoot( move );
				break;
			case ACTION.JUMP_READY:
				update_ActionJumpReady( move );
				break;
			case ACTION.JUMP_START:
				update_ActionJumpStart();
				break;
			case ACTION.JUMP_MOVE:
				update_ActionJumpMove();
				break;
			case ACTION.JUMP_WAIT:
				update_ActionJumpWait();
				break;
			case ACTION.JUMP_END:
				update_ActionJumpEnd();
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
	/// Keeps sinking and forces a white tint on each call; after DEAD_TIME from _timeState it flags
	/// deletion and closes the gauge.
	/// </summary>
	protected override void updateDead( float move )
	{
		// 降下移動
		movePosition( 0.0f, -move );

		// 色合い調整
		setColor( 1.0f, 1.0f, 1.0f );

		if( Time.time - _timeState >= DEAD_TIME ){
			_flgDel = true;
			_clsStatusUI.end();
		}
	}

	/// <summary>
	/// 移動
	/// </summary>
	private void update_ActionIn( float move )
	{
		movePosition( 0.0f, -move );

		// Runs once: snapping to STOP_POS_Y and enabling the collider start the fight.
		if( transform.position.y <= STOP_POS_Y ){
			_action = ACTION.SHOOT;
			_stopTime = Time.time;
			_attackTime = Time.time;

			setPositionY( STOP_POS_Y );
			GetComponent<Collider2D>().enabled = true;
		}
	}

	private void update_ActionShoot( float move )
	{
		// Descending continues in SHOOT, and that is what eventually triggers the jump.
		movePosition( 0.0f, -move );

		// 攻撃
		float timeAttack = Time.time - _attackTime;
		
		if( timeAttack >= ATTACK_TIME ){
			// プレイヤーへ狙い撃ち
			if( _flgShoot ){
				Vector3 posPlayer = GameObject.Find( "objPlayer" ).transform.position;

				float difx = posPlayer.x - transform.position.x;
				float dify = posPlayer.y - transform.position.y;
				float rad = Mathf.Atan2( dify, difx );
				float ang = rad * Mathf.Rad2Deg;

				// Atan2 yields -180 to 180 degrees, and negatives are shifted into 0 to 360, so
				// -90 becomes 270.
				if( ang < 0.0f ){
					ang = ang % 360.0f + 360.0f;
				}
				else if( ang >= 360.0f ){
					ang = ang % 360.0f;
				}

				// Relies on the boss being a child of the object that holds GM_EnemyManager.
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, ang );
			}
			// 拡散
			else{
				// Eight bullets 45 degrees apart, starting at 0.
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 0.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 45.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 90.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 135.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 180.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 225.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 270.0f );
				transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 315.0f );
			}

			_flgShoot = !_flgShoot;
			
			// Carries the overshoot: with timeAttack 0.83, the next volley comes 0.77 s later.
			_attackTime = Time.time - ( timeAttack - ATTACK_TIME );
		}

		// 跳びかかりに行くか
		if( transform.position.y <= JUMP_POS_Y ){
			_action = ACTION.JUMP_READY;
			_stopTime = Time.time;
		}
	}

	/// <summary>
	/// 跳びかかり準備
	/// </summary>
	private void update_ActionJumpReady( float move )
	{
		movePosition( 0.0f, -move );

		// After JUMP_READY_TIME the jump starts: animation, collider off and jump sound in the
		// same step.
		if( Time.time - _stopTime >= JUMP_READY_TIME ){
			_action = ACTION.JUMP_START;
			_stopTime = Time.time;

			// アニメ変更
			_objBody.GetComponent<Animator>().SetBool( "flgJump", true );

			// 無敵状態へ
			GetComponent<Collider2D>().enabled = false;

			// 音再生
			GM_AudioSE se = GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>();
			se.play( GM_AudioSE.KIND.ENEMY_BOSS_JUMP_00 );
		}
	}

	/// <summary>
	/// 跳びかかり開始
	/// </summary>
	private void update_ActionJumpStart()
	{
		// Waits without moving so the animation can play before homing.
		if( Time.time - _stopTime >= JUMP_START_TIME ){
			_action = ACTION.JUMP_MOVE;
			_stopTime = Time.time;
		}
	}

	/// <summary>
	/// 跳びかかり移動
	/// </summary>
	private void update_ActionJumpMove()
	{
		// The player position is read again on every call, so the path bends to follow the player.
		Vector3 posPlayer = GameObject.Find( "objPlayer" ).transform.position;

		float difx = posPlayer.x - transform.position.x;
		// _anchorPoint.y is added to the vertical gap, which moves the aim point away from the
		// player's transform.
		float dify = posPlayer.y - transform.position.y + _anchorPoint.y;
		float rad = Mathf.Atan2( dify, difx );
		float ang = rad * Mathf.Rad2Deg;
		if( ang < 0.0f ){
			ang = ang % 360.0f + 360.0f;
		}
		else if( ang >= 360.0f ){
			ang = ang % 360.0f;
		}

		rad = ang * Mathf.Deg2Rad;

		// A fixed step of 0.1 toward the target, so a target straight to the right gives (0.1, 0);
		// the step is also kept in the base _moveVec.
		_moveVec.x = JUMP_MOVE_SPEED * Mathf.Cos( rad );
		_moveVec.y = JUMP_MOVE_SPEED * Mathf.Sin( rad );

		addPosition( _moveVec.x, _moveVec.y );

		// Homing ends on time alone, not on reaching the player.
		if( Time.time - _stopTime >= JUMP_MOVE_TIME ){
			_action = ACTION.JUMP_WAIT;
			_stopTime = Time.time;
		}
	}

	/// <summary>
	/// 跳びかかり終了前の待ち
	/// </summary>
	private void update_ActionJumpWait()
	{
		if( Time.time - _stopTime >= JUMP_WAIT_TIME ){
			_action = ACTION.JUMP_END;
			_stopTime = Time.time;

			// アニメ変更
			_objBody.GetComponent<Animator>().SetBool( "flgJump", false );
		}
	}

	/// <summary>
	/// 跳びかかり終了
	/// </summary>
	private void update_ActionJumpEnd()
	{
		// Landing resets both timers and _flgShoot, so a spread follows one full ATTACK_TIME
		// later, and the collider comes back.
		if( Time.time - _stopTime >= JUMP_END_TIME ){
			_action = ACTION.SHOOT;
			_stopTime = Time.time;
			_attackTime = Time.time;

			_flgShoot = false;

			// 無敵状態解除
			GetComponent<Collider2D>().enabled = true;

			// 音再生
			GM_AudioSE se = GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>();
			se.play( GM_AudioSE.KIND.ENEMY_BOSS_BOMB_00 );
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
		cls.init( transform.position, 0.0f, 0.0f );

		// 音再生
		GM_AudioSE se = GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>();
		se.play( GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00 );
	}
}
