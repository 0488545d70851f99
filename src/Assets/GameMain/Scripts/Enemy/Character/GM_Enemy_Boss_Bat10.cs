/*
 * Drives a bat boss that descends to a fixed height, fires a three-shot spread at the player,
 * pauses, flies to a random point and fires again, in a loop. Each update runs the base-class
 * update, then dispatches on _action unless the boss is dead, and always refreshes depth and the
 * boss health bar. Reaching the entry height stops the player manager's speed, enables the
 * collider and spawns a ring of seven minions; every later arrival spawns another ring. updateDead
 * restores the speed and ends the health bar after DEAD_TIME. _stopTime times each phase while
 * _attackTime times the volleys.
 */
using UnityEngine;

/// =============================================== ///
/** コウモリ_1面大ボスクラス*/
/// =============================================== ///
public class GM_Enemy_Boss_Bat10 : GM_Enemy 
{
	// 定数宣言 ===================================== //
	/// <summary>攻撃の間隔</summary>
	private const float ATTACK_TIME = 1.0f;
	/// <summary>攻撃の速度</summary>
	private const float ATTACK_SPEED = 0.12f;
	/// <summary>攻撃を回転させる</summary>
	private const float ATTACK_ROT = 35f;
	/// <summary>移動の速度</summary>
	private const float MOVE_SPEED = 0.07f;
	/// <summary>停止座標Y</summary>
	private const float STOP_POS_Y = 3.1f;
	/// <summary>移動可能エリアX</summary>
	private const float MOVE_AREA_X = 1.8f;
	/// <summary>移動可能エリアY</summary>
	private const float MOVE_AREA_Y = -1.0f;
	/// <summary>撃ち出す間隔</summary>
	private const float SHOOT_TIME = 4.2f;
	/// <summary>次の移動まで待つ時間</summary>
	private const float WAIT_TIME = 1.0f;
	/// <summary>死んだ後の時間</summary>
	private const float DEAD_TIME = 2.7f;
	
	// enum宣言 ===================================== //
	// 行動
	public enum ACTION
	{
		/// <summary>
		/// IN runs once after init; SHOOT, WAIT and MOVE then repeat in that order until the boss
		/// dies.
		/// </summary>
		IN,			// 登場
		SHOOT,		// 撃ち出す
		WAIT,		// 待ち時間
		MOVE,		// 移動中
	}

	// 変数宣言 ===================================== //
	/// <summary>本体のGameObject</summary>
	public GameObject _objBody;
	public GameObject _objDeadEF00;		// 破壊時のエフェクト00
	public GameObject _objDeadEF01;		// 破壊時のエフェクト01
	/// <summary>敵の攻撃オブジェクト</summary>
	public GameObject _pfAttack;
	/// <summary>味方に当たった時のリセット攻撃</summary>
	public GameObject _pfResetAttack;
	/// <summary>行動</summary>
	private ACTION _action;
	/// <summary>Shoot用向きのベクトル</summary>
	private float _shootVec;
	/// <summary>攻撃計測</summary>
	private float _attackTime;
	/// <summary>停止計測</summary>
	private float _stopTime;
	/// <summary>移動の目的地</summary>
	private Vector2 _goal;
	/// <summary>敵の管理参照</summary>
	private GM_EnemyManager _clsEnemy;
	/// <summary>Bossの状態参照</summary>
	private GM_BossStatus _clsStatusUI;

	// ザコ生成位置(0が中央。敵の中心座標から何ユニット離れているか) x,y
	private readonly float[,] SPAWN_POS = new float[,]
								{ {   0f,  -0.5f },			// 中央
									
								  {-1.1f, -0.3f },			// 上左へ
								  {-1.0f,  0.3f },			// 左
								  {-1.9f,  0f },			// さらに左
									
								  { 1.1f, -0.3f },			// 上右へ
								  { 1.0f,  0.3f },			// 右
								  { 1.9f,  0f } };			// さらに右

	

	/** 初期化
	 * @param (x) 生成座標X
	 * @param (y) 生成座標Y
	 */
	public override void init(float x, float y)
	{
		// 親クラスの初期化
		base.init(x, y);
		// 変数の初期化
		_action = ACTION.IN;
		_shootVec = 1.0f;
		// Reset again in update_ActionIn, so volleys count from the moment the boss stops, not
		// from spawn.
		_attackTime = Time.time;
		_goal = new Vector2();
		// The boss cannot be hit while flying in; update_ActionIn turns the collider on at
		// STOP_POS_Y.
		GetComponent<Collider2D>().enabled = false;
		// Found by scene object name, so objEnemy and BossStatus must exist when init runs; the
		// health bar starts at the current _life.
		_clsEnemy = GameObject.Find("objEnemy").GetComponent<GM_EnemyManager>();
		_clsStatusUI = GameObject.Find("BossStatus").GetComponent<GM_BossStatus>();
		_clsStatusUI.init(_life);
	}
	
	/** 更新（オーバーライド）
	 * @param (move) スクロールの移動量
	 */
	public override void update(float move) 
	{
		// 親クラスの更新
		base.update(move);
		// 死んでいなかったら
		if(_state != STATE.DEAD)
			// 行動による処理
			switch(_action)
			{
				case ACTION.IN:		update_ActionIn();		break;	// 登場
				case ACTION.SHOOT:	update_ActionShoot();	break;	// 撃ち出す
				case ACTION.WAIT:	update_ActionWait();	break;	// 待ち時間
				case ACTION.MOVE:	update_ActionMove();	break;	// 移動中
			}
		
		// Runs even while dead, so depth and the health bar keep updating during the death timer.
		changePositionZ();
		_clsStatusUI.update(_life);
	}
	
	/** 移動の更新（オーバーライド）
	 * @param (move) スクロールの移動量
	 */
	protected override void updateMove(float move) 
	{
		
	}
	
	/** 死亡の更新（オーバーライド）
	 * @param (move) スクロールの移動量
	 */
	protected override void updateDead(float move) 
	{
		// 白く光らせる
		setColor(1f,1f,1f);
		// 死亡から一定時間で削除する
		if(Time.time - _timeState >= DEAD_TIME)
		{
			// Reached DEAD_TIME (2.7 s) after death: _flgDel is raised, the status UI ends and the
			// scroll speed stopped on entry is restored.
			_flgDel = true;
			_clsStatusUI.end();
			// PlayerManagerのスピードを元に戻す
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Normal();
		}
	}
	
	/** 登場行動
	 */
	private void update_ActionIn()
	{
		// 下に移動する
		movePosition(0.0f,-MOVE_SPEED);
		// 停止座標まで下りたら停止
		if(transform.position.y <= STOP_POS_Y)
		{
			// 撃ち出す行動に変える
			_action = ACTION.SHOOT;
			_shootVec = 1.0f;
			// Both timers restart so the 4.2 s shoot phase and 1.0 s volley interval start when
			// the boss stops.
			_stopTime = Time.time;
			_attackTime = Time.time;
			_moveVec.x = 0f;
			_moveVec.y = -MOVE_SPEED;
			// Snaps to exactly STOP_POS_Y because the last 0.07 step can land below it.
			setPositionY(STOP_POS_Y);
			// PlayerManagerのスピードを止める
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Stop();
			// The collider is enabled only now that the boss has stopped, and spawnZako below uses
			// its final position.
			GetComponent<Collider2D>().enabled = true;
			// ザコを生成する
			spawnZako();
		}
	}
	
	/** 撃ち出す行動
	 */
	private void update_ActionShoot()
	{
		// Playerを狙って撃つ
		float sp = Time.time - _attackTime;
		// sp is the time since the last volley; a new one waits until sp reaches 1.0 s.
		if(sp >= ATTACK_TIME)
		{
			Vector3 pos = GameObject.Find("objPlayer").transform.position;
			float dx = pos.x - transform.position.x;
			float dy = pos.y - transform.position.y;
			float rot = Mathf.Atan2(dy,dx);	// 追従対象のベクトルを作る
			float deg = rot * Mathf.Rad2Deg;	// その角度を求める
			
			// 度数を0～360に収める
			if(deg < 0.0)
				deg = deg % 360.0f + 360.0f;
			else if(deg >= 360.0f)
				deg %= 360.0f;

			// 3つの攻撃を一斉に射出する
			// 追従対象に向かって飛んで行く攻撃を作る
			transform.parent.GetComponent<GM_EnemyManager>().addAttack(_pfAttack,
																 transform.position.x,transform.position.y,
																 ATTACK_SPEED,
																 deg);
			
			// The two side shots are ATTACK_ROT = 35 degrees either side of the aimed one; with
			// the player straight below, deg is 270 and the shots go at 270, 305 and 235.
			transform.parent.GetComponent<GM_EnemyManager>().addAttack(_pfAttack,
																 transform.position.x,transform.position.y,
																 ATTACK_SPEED,
																 deg+ ATTACK_ROT);


			// deg - ATTACK_ROT can fall below 0 when deg is under 35; the value is passed on
			// without re-wrapping.
			transform.parent.GetComponent<GM_EnemyManager>().addAttack(_pfAttack,
																 transform.position.x,transform.position.y,
																 ATTACK_SPEED,
																 deg - ATTACK_ROT);
			
			// Keeps the overshoot: if sp was 1.03, the next volley is due 0.97 s later, so the
			// average stays 1.0 s.
			_attackTime = Time.time - (sp - ATTACK_TIME);
		}
		
		// 一定時間経ったら移動
		if(Time.time - _stopTime >= SHOOT_TIME)
		{
			// 次の移動目的地を決める
			_goal.x = Random.Range(-MOVE_AREA_X,MOVE_AREA_X);
			// The goal is drawn from x in -1.8..1.8 and y in -1.0..3.1, never above the entry
			// height.
			_goal.y = Random.Range(MOVE_AREA_Y,STOP_POS_Y);
			
			// 次の目的地に向かうベクトルの作成
			float x = _goal.x - transform.position.x;
			float y = _goal.y - transform.position.y;
			float rot = Mathf.Atan2(y,x);	// 目的地へのベクトルを作る
			float deg = rot * Mathf.Rad2Deg;	// その角度を求める
			
			// 度数を0～360に収める
			if(deg < 0.0)
				deg = deg % 360.0f + 360.0f;
			else if(deg >= 360.0f)
				deg %= 360.0f;
			
			
			// Builds a step of length 0.07 per update toward the goal; movement starts only after
			// WAIT_TIME in update_ActionWait, with faster wing animation meanwhile.
			_moveVec.x = MOVE_SPEED * Mathf.Cos(rot);
			_moveVec.y = MOVE_SPEED * Mathf.Sin(rot);
			_action = ACTION.WAIT;
			_stopTime = Time.time;
			// 羽ばたきを速くする
			_objBody.GetComponent<Animator>().speed = 4.0f;
		}
	}
	
	/** 待ち時間行動
	 */
	private void update_ActionWait()
	{
		// 待ち時間が過ぎたら移動
		if(Time.time - _stopTime >= WAIT_TIME)
		{
			// After 1.0 s of waiting the boss moves, reusing the step vector built when the shoot
			// phase ended.
			_action = ACTION.MOVE;
			_stopTime = Time.time;
		}
	}
	
	/** 移動中行動
	 */
	private void update_ActionMove()
	{
		// One step per update, then arrival per axis is tested by whether the boss has reached or
		// passed the goal in its direction of travel.
		addPosition(_moveVec.x, _moveVec.y);
		
		// 横方向の到着判定
		bool x = false;
		bool y = false;
		if(_moveVec.x < 0)
		{
			// Example: heading left toward goal.x = 0.5, a step from 0.53 to 0.46 passes it and
			// sets x.
			if(transform.position.x <= _goal.x)
				x = true;
		}
		else if(_moveVec.x >= 0)
		{
			if(transform.position.x >= _goal.x)
				x = true;
		}
		
		// 縦方向の到着判定
		if(_moveVec.y < 0)
		{
			if(transform.position.y <= _goal.y)
				y = true;
		}
		else if(_moveVec.y >= 0)
		{
			// A zero y step takes this branch, so y counts as arrived only once the position is at
			// or above goal.y.
			if(transform.position.y >= _goal.y)
				y = true;
		}
		
		// 目的地に着いたら状態の切り替え
		if(x && y)
		{
			// Both axes arrived: the boss snaps to the goal, restarts the shoot phase and both
			// timers, restores normal wing speed and spawns a new wave.
			_action = ACTION.SHOOT;
			// ステータスの初期化
			_stopTime = Time.time;
			_attackTime = Time.time;
			_moveVec.y *= -1.0f;
			_shootVec *= -1.0f;
			setPosition(_goal.x,_goal.y);
			// 羽ばたきを戻す
			_objBody.GetComponent<Animator>().speed = 1.0f;
			// SPAWN_POS holds seven offsets from the boss centre, so each wave is seven
			// BOSS_BAT_ZAKO_10 minions, the outer pair 1.9 units to each side.
			spawnZako();
		}
	}
	
	/** ザコ生成
	 */
	private void spawnZako()
	{
		// 配列の数を出す
		float n = SPAWN_POS.GetLength(0);
		// 生成位置ごとに
		for(int i = 0; i < n; i++)
		{
			// Zakoを生成
			_clsEnemy.createChara(GM_EnemyList.ENEMY.BOSS_BAT_ZAKO_10, transform.position.x + SPAWN_POS[i, 0], transform.position.y + SPAWN_POS[i, 1]);
		}
	}
	
	/** 色を変えるメソッド
	 * @param (r) r値
	 * @param (g) g値
	 * @param (b) b値
	 */
	protected override void setColor(float r, float g, float b) 
	{
		//本体色変えてる
		_objBody.GetComponent<SpriteRenderer>().material.color = new Color(r,g,b,1f);
	}
	
	/** 死んだ時のアニメーションを再生する（オーバーライド）
	 */
	protected override void setDeadAnime() 
	{
		// Clears rotation and returns the wing speed to 1, which may still be 4 if death came
		// during WAIT or MOVE, then fires the death triggers.
		setRotation(0f);
		_objBody.GetComponent<Animator>().speed = 1.0f;
		_objBody.GetComponent<Animator>().SetTrigger("trgDead");
		_objDeadEF00.GetComponent<Animator>().SetTrigger("trgPlay");
		_objDeadEF01.GetComponent<Animator>().SetTrigger("trgPlay");
		// リセット攻撃を生成
		GameObject obj = GameObject.Instantiate(_pfResetAttack);
		// 座標、方向ベクトルの設定
		GM_PlayerAttack cls = obj.GetComponent<GM_PlayerAttack>();
		// The reset attack starts at the boss position with zero for both direction values.
		cls.init(transform.position, 0f, 0f);
		// サウンドの再生
		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00);
	}
}
