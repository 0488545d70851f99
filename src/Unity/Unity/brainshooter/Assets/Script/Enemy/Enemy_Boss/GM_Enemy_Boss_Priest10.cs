/*
 * Drives a boss enemy through a timed loop. It first descends to a fixed height, then repeatedly
 * appears, shoots for six seconds, fades out, waits hidden and reappears at a random spot. update
 * runs the base logic and then hands control to one handler per _action phase; each handler
 * compares elapsed time with _stopTime and, once its limit passes, moves on to the next _action
 * and resets the timers. _flgAttack flips after each shooting phase, alternating an eight-bullet
 * ring every 0.3 s with a fire object every 0.1 s. init stops the player's speed and starts the HP
 * gauge, and updateDead restores both when the death time has passed.
 */
using UnityEngine;

public class GM_Enemy_Boss_Priest10 : GM_Enemy
{
	// ----------------------------------------------------
	// 定数宣言
	// ----------------------------------------------------
	// 移動速度
	private const float		MOVE_SPEED			= 0.05f;
	// 停止する位置
	private const float		STOP_POS_Y			= 3.3f;
	// 停止する范囲
	private const float		MOVE_AREA_X			= 1.8f;		// X方向
	/// <summary>
	/// MOVE_AREA_Y is the lower bound and STOP_POS_Y the upper bound of the random reappear height,
	/// while MOVE_AREA_X bounds x on both sides of zero.
	/// </summary>
	private const float		MOVE_AREA_Y			= 1f;		// Y方向
	// 攻撃中の時間
	private const float		SHOOT_TIME			= 6f;		// 攻撃時間
	// 時間
	private const float		MOVE_OUT_TIME		= 0.54f;	// 消える時間
	/// <summary>
	/// Fading out, hiding and reappearing take 0.54 s, 0.5 s and 0.54 s in turn. Collision stays
	/// off throughout, so each relocation leaves the boss unhittable for about 1.58 s.
	/// </summary>
	private const float		MOVE_WAIT_TIME		= 0.5f;		// 移動待ち時間
	private const float		MOVE_IN_TIME		= 0.54f;	// 出てくる時間
	/// <summary>
	/// Counted from _timeState in updateDead; after this many seconds the boss is flagged for
	/// deletion.
	/// </summary>
	private const float		DEAD_TIME			= 2.7f;		// 死亡アニメーション時間
	// 弾を撃つ間隔
	private const float		ATTACK_TIME			= 0.3f;		// 放物攻撃の時間
	private const float		ATTACK_SPEED		= 0.11f;	// 弾の速度
	// 炎を撃つ間隔
	private const float		FIRE_TIME			= 0.1f;		// 炎を撃つ時間
	private const float		FIRE_RANDOM_ROT		= 40f;		// 炎を撃つ時の回転幅

	// 位置
	private readonly Vector2	CREATE_FIRE_POS		= new Vector2( -1.24f, 0.85f );	// 炎を出す位置

	// ----------------------------------------------------
	// 変数宣言
	// ----------------------------------------------------
	public GameObject	_objBody;			// 表示オブジェクト
	/// <summary>
	/// The shadow is visible only while the boss stands at a spot; it is hidden during the descent
	/// and the warp.
	/// </summary>
	public GameObject	_objShadow;			// 影オブジェクト
	public GameObject	_objDeadEF00;		// 死亡エフェクト
	public GameObject	_objDeadEF01;		// 死亡エフェクト
	/// <summary>
	/// _pfAttack is the bullet prefab passed to _clsEnemy.addAttack; _pfResetAttack is instantiated
	/// once, in setDeadAnime.
	/// </summary>
	public GameObject	_pfAttack;			// 攻撃
	public GameObject	_pfResetAttack;		// 攻撃消去
	// 行動
	private ACTION		_action;		// 行動情報
	/// <summary>
	/// Time the last shot is counted from; it is reset on entering a shooting phase and moved
	/// forward after each shot.
	/// </summary>
	private float		_attackTime;	// 攻撃間隔
	/// <summary>
	/// Start time of the current _action, reset at every phase change and read by every phase
	/// handler.
	/// </summary>
	private float		_stopTime;		// 攻撃中の時間
	// その他
	private bool			_flgAttack;		// 攻撃している時のフラグ
	/// <summary>
	/// Toggled on every ring and cleared on arrival and at the end of a shooting phase.
	/// </summary>
	private bool			_flgAttackRot;	// 攻撃するときの回転
	/// <summary>
	/// Both are found by object name in init and used every frame, so init must run before update.
	/// </summary>
	private GM_EnemyManager	_clsEnemy;		// 動的データのオブジェクト
	private GM_BossStatus	_clsStatusUI;	// ステータスUIオブジェクト


	// ----------------------------------------------------
	// 列挙データ
	// ----------------------------------------------------
	// 行動
	public enum ACTION
	{
		/// <summary>
		/// IN is used only for the first descent; afterwards the loop is MOVE_IN, SHOOT, MOVE_OUT,
		/// MOVE_WAIT, then MOVE_IN again.
		/// </summary>
		IN			= 0,		// 出てくる
		SHOOT		= 1,		// 攻撃
		MOVE_OUT	= 2,		// 消える
		MOVE_WAIT	= 3,		// 移動待ち
		MOVE_IN		= 4,		// 出現
	};


	// ----------------------------------------------------
	// 初期化
	// ・位置座標を初期化
	// ・パラメータを初期化
	// ----------------------------------------------------
	public override void init( float x, float y )
	{
		
		// ---------------
		// 継承処理
		// ---------------
		base.init( x, y );
		
		
		// 行動
		this._action	= ACTION.IN;						// 行動情報
		this._attackTime= Time.time;						// 攻撃間隔
		
		// その他
		this._flgAttack		= false;	// 攻撃しているか
		// With both flags false, the first shooting phase fires rings. Collision is switched off
		// below until the descent ends.
		this._flgAttackRot	= false;	// 攻撃するときの回転
		
		// コリジョンを一旦消去
		GetComponent<Collider2D>().enabled	= false;
		
		// 影を消去
		this._objBody.GetComponent<Animator>().SetBool( "flgMove", true );	// 移動中
		// The moving animation stays on and the shadow stays hidden until update_ActionIn reaches
		// STOP_POS_Y.
		this._objShadow.SetActive( false );	// 影を消す
		
		// データオブジェクトを取得
		this._clsEnemy		= GameObject.Find( "objEnemy" ).GetComponent<GM_EnemyManager>();
		// UIオブジェクトを取得
		this._clsStatusUI	= GameObject.Find( "BossStatus" ).GetComponent<GM_BossStatus>();
		// The gauge starts at the current _life, is refreshed from _life in update, and is ended
		// by updateDead.
		this._clsStatusUI.init( this._life );	// HPゲージ初期設定
		
		// 速度を停止状態に変更
		GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Stop();
		
	}
	
	
	// ----------------------------------------------------
	// 更新
	// ・行動
	// ----------------------------------------------------
	public override void update( float move ){
	
		// ---------------
		// 継承処理
		// ---------------
		base.update( move );
		
		// ---------------
		// 行動
		// ---------------
		if( this._state != STATE.DEAD ){		// 死亡以外なら処理する
			// Phases run only while alive; once DEAD, only the Z update and gauge refresh below
			// still run.
			switch( this._action ){
				case ACTION.IN:			update_ActionIn();		break;		// 出てくる
				case ACTION.SHOOT:		update_ActionShoot();	break;		// 攻撃
				case ACTION.MOVE_OUT:	update_ActionMoveOut();	break;		// 消える
				case ACTION.MOVE_WAIT:	update_ActionMoveWait();break;		// 消えている
				case ACTION.MOVE_IN:	update_ActionMoveIn();	break;		// 出現
			}
		}
		
		// ---------------
		// その他
		// ---------------
		// Z位置の更新
		changePositionZ();
		// ステータスUIを更新
		this._clsStatusUI.update( this._life );
	}

	// ----------------------------------------------------
	// 移動処理
	// ----------------------------------------------------
	protected override void updateMove( float move ){
	}
	
	// ----------------------------------------------------
	// 死亡時の移動処理
	// ・元の色に戻す
	// ----------------------------------------------------
	protected override void updateDead( float move ){
		
		// 元の色に戻す
		this.setColor( 1f, 1f, 1f );
		// 死亡して一定の時間経過したら消す
		if( (Time.time-this._timeState) >= DEAD_TIME ){
			
			// 消す
			this._flgDel	= true;
			// ゲージ終了
			this._clsStatusUI.end();
			// 速度戻す
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Normal();
			
		}
		
	}
	
	// ----------------------------------------------------
	// 行動：出現
	// ----------------------------------------------------
	private void update_ActionIn(){
	
		// ---------------
		// 移動
		// ---------------
		// Y軸を移動
		movePosition( 0f, -MOVE_SPEED );
		
		// ---------------
		// 停止した場合
		// ---------------
		if ( base.transform.position.y <= STOP_POS_Y ){
			
			// 出てくる状態 -> 出現状態
			this._action	= ACTION.MOVE_IN;
			// 初期設定
			this._stopTime	= Time.time;
			// Arrival leads to MOVE_IN, so the first shots come after MOVE_IN_TIME, when these
			// timers are set again.
			this._attackTime= Time.time;
			// その他
			this._flgAttack		= false;
			// y is snapped to STOP_POS_Y below to remove overshoot from the last step before
			// collision turns on.
			this._flgAttackRot	= false;
			
			// 位置を補正
			setPositionY( STOP_POS_Y );
			// コリジョンの有効化
			GetComponent<Collider2D>().enabled	= true;
			
			// 影を出現
			this._objBody.GetComponent<Animator>().SetBool( "flgMove", false );	// 移動してない
			// These are the same arrival cues that update_ActionMoveWait gives on each
			// reappearance.
			this._objShadow.SetActive( true );	// 影を出す
			
			// 効果音
			GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.ENEMY_BOSS_WARP_00 );		// 出てくる
			
		}
		
	}
	
	// ----------------------------------------------------
	// 行動：攻撃
	// ----------------------------------------------------
	private void update_ActionShoot(){
	
		// ---------------
		// 攻撃の間隔設定
		// ---------------
		// 設定時間の取得
		float interval	= Time.time - this._attackTime;
		
		// 攻撃中フラグOFFの場合
		if( this._flgAttack == false ){
			// 一定間隔
			if( interval >= ATTACK_TIME ){
				
				// 初期化
				float rot	= 0;
				
				// 回転フラグONの場合
				if( this._flgAttackRot ){
					rot	= 22.5f;
				}
				// 回転フラグを切り替える
				this._flgAttackRot	= !this._flgAttackRot;
				
				// プレイヤーの座標を取得
				Vector3 pos	= GameObject.Find( "objPlayer" ).transform.position;
				
				// 座標計算
				float sinX	= pos.x-this.transform.position.x;
				// This is the boss-to-player vector. Atan2 converted to degrees gives -90° for a
				// player straight below, and 0° for one directly to the right.
				float sinY	= pos.y-this.transform.position.y;
				// プレイヤーの角度計算
				float rad	= Mathf.Atan2( sinY, sinX );
				float deg	= rad * Mathf.Rad2Deg;
				
				// 角度を代入
				rot	= deg;
				
				// 攻撃オブジェクトを作成
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 0  +rot );
				// Eight headings 45° apart, starting at the player angle; for 0° they are 0, 45,
				// 90 up to 315, so one bullet always heads at the player.
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 45 +rot );
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 90 +rot );
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 135+rot );
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 180+rot );
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 225+rot );
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 270+rot );
				// The overrun is carried into _attackTime. For example, interval 0.33 gives now
				// minus 0.03, so the next ring comes 0.27 s later and the 0.3 s average holds, at
				// most one ring per frame.
				this._clsEnemy.addAttack( this._pfAttack, this.transform.position.x, this.transform.position.y,	ATTACK_SPEED, 315+rot );
				
				// 攻撃行動をリセット
				this._attackTime	= Time.time - (interval-ATTACK_TIME);
				
			}
		}else{		// 攻撃中フラグONの場合
			
			// 一定間隔
			if( interval >= FIRE_TIME ){
				
				// プレイヤーの座標を取得
				Vector3 pos	= GameObject.Find( "objPlayer" ).transform.position;
				
				// 座標計算
				float sinX	= pos.x-this.transform.position.x-CREATE_FIRE_POS.x;
				// Aim is taken from the spawn point at CREATE_FIRE_POS, 1.24 left of and 0.85
				// above the boss. The spawned fire is steered through its GM_Enemy_Fire00
				// component, and the 0.1 s timer carries overrun like the ring.
				float sinY	= pos.y-this.transform.position.y-CREATE_FIRE_POS.y;
				// プレイヤーの角度計算
				float rad	= Mathf.Atan2( sinY, sinX );
				// ランダム回転
				float deg	= rad * Mathf.Rad2Deg + Random.Range( -FIRE_RANDOM_ROT, FIRE_RANDOM_ROT );
				
				// 炎を作成
				GameObject objFire	= this._clsEnemy.createChara( GM_EnemyList.ENEMY.BOSS_PRIEST_FIRE_10, this.transform.position.x+CREATE_FIRE_POS.x, this.transform.position.y+CREATE_FIRE_POS.y );
				// 炎が移動する方向を設定
				objFire.GetComponent<GM_Enemy_Fire00>().setDirection( deg );
				
				// 攻撃行動をリセット
				this._attackTime	= Time.time - (interval-FIRE_TIME);
				
			}
			
		}
		
		// ---------------
		// 一定時間したら切り替える
		// ---------------
		if( (Time.time-_stopTime) >= SHOOT_TIME ){
			
			// 終わった状態
			this._action	= ACTION.MOVE_OUT;
			// 初期設定
			this._stopTime	= Time.time;
			// その他
			this._flgAttack		= !this._flgAttack;
			// Flipping _flgAttack makes the next shooting phase use the other pattern; collision
			// goes off for the whole warp.
			this._flgAttackRot	= false;
			
			// その他
			// コリジョンを一旦消去
			GetComponent<Collider2D>().enabled	= false;
			// アニメーション変更
			this._objBody.GetComponent<Animator>().SetBool( "flgMove", true );	// 移動中
			
			// 効果音
			GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.ENEMY_BOSS_WARP_00 );		// 消える
			
		}
		
	}
	
	// ----------------------------------------------------
	// 行動：消える
	// ----------------------------------------------------
	private void update_ActionMoveOut(){
	
		// ---------------
		// 時間が経ったら
		// ---------------
		if( (Time.time-_stopTime) >= MOVE_OUT_TIME ){
			
			// 移動待ち状態
			this._action	= ACTION.MOVE_WAIT;
			// 初期設定
			this._stopTime	= Time.time;
			
			// 影を消す
			this._objShadow.SetActive( false );	// 影を消す
			
		}
		
	}
	
	// ----------------------------------------------------
	// 行動：移動待ち
	// ----------------------------------------------------
	private void update_ActionMoveWait(){
		
		// ---------------
		// 時間が経ったら
		// ---------------
		if( (Time.time-this._stopTime) >= MOVE_WAIT_TIME ){
			
			// 移動待ち状態 -> 出現状態
			this._action	= ACTION.MOVE_IN;
			// 初期設定
			this._stopTime	= Time.time;
			
			// 位置を設定
			float x	= Random.Range( -MOVE_AREA_X, MOVE_AREA_X );
			// x is random between -1.8 and 1.8 and y between 1 and 3.3, so the boss never
			// reappears above its first stop height.
			float y	= Random.Range( MOVE_AREA_Y, STOP_POS_Y );
			this.setPosition( x, y );
			
			// アニメーションを設定
			this._objBody.GetComponent<Animator>().SetBool( "flgMove", false );		// 移動してない
			// flgAttack is cleared here; update_ActionMoveIn sets it again only before a fire
			// phase.
			this._objBody.GetComponent<Animator>().SetBool( "flgAttack", false );	// 攻撃してない
			// 影を出現
			this._objShadow.SetActive( true );	// 影を出す
			
			// 効果音
			GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.ENEMY_BOSS_WARP_00 );		// 出てくる
			
		}
		
	}
	
	// ----------------------------------------------------
	// 行動：出現
	// ----------------------------------------------------
	private void update_ActionMoveIn(){
		
		// ---------------
		// 時間が経ったら
		// ---------------
		if( (Time.time-this._stopTime) >= MOVE_IN_TIME ){
			
			// 攻撃状態に設定
			this._action	= ACTION.SHOOT;
			// 初期設定
			this._stopTime	= Time.time;
			// Both timers restart, so the first shot waits a full interval and the phase ends
			// SHOOT_TIME from now.
			this._attackTime= Time.time;
			
			// コリジョンの有効化
			GetComponent<Collider2D>().enabled	= true;
			
			// 放物処理の場合
			if( this._flgAttack ){
				// アニメーションを設定
				this._objBody.GetComponent<Animator>().SetBool( "flgAttack", true );	// 攻撃している
			}
			
		}
		
	}
	
	// ----------------------------------------------------
	// オブジェクトの色を変更
	// ----------------------------------------------------
	protected override void setColor( float r, float g, float b ){
		// Alpha is always 1; updateDead resets the colour to white on every frame while dying.
		this._objBody.GetComponent<SpriteRenderer>().material.color = new Color( r, g, b, 1 );
	}
	
	// ----------------------------------------------------
	// 死亡演出
	// ・表示切り替え
	// ・花を散らす
	// ----------------------------------------------------
	protected override void setDeadAnime( ){
		
		// 回転をリセット
		setRotation( 0 );
		
		// 表示切り替え
		this._objBody.GetComponent<Animator>().SetTrigger( "trgDead" );		// 本体
		// The body and both effects are triggered together; updateDead waits DEAD_TIME before
		// flagging removal.
		this._objDeadEF00.GetComponent<Animator>().SetTrigger( "trgPlay" );	// エフェクト
		this._objDeadEF01.GetComponent<Animator>().SetTrigger( "trgPlay" );	// エフェクト
		
		// 花びらを出す
		GameObject objAttack	= Instantiate( this._pfResetAttack );
		// The reset-attack prefab is initialised through GM_PlayerAttack at the boss position,
		// with zeros for the other two arguments.
		GM_PlayerAttack clsATK	= objAttack.GetComponent<GM_PlayerAttack>();
		clsATK.init( this.transform.position, 0, 0 );
		// 死亡時の効果音
		GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00 );		// 死亡時
		
	}
	
}
