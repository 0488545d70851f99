/*
 * Drives a boss enemy that descends to a fixed height, plays a transform animation, then loops
 * through aimed fire, a pause, a downward wave volley and another pause, while spawning minor
 * enemies from two fixed points. init must run before update. update dispatches on _action each
 * frame and, once past the intro, also calls update_ActionSpawn; the base class calls updateDead,
 * setColor and setDeadAnime. The phases share _stopTime as the start of the current phase, with
 * _attackTime and _spawnTime as the last-shot and last-spawn clocks. Magic squares created on
 * transform are kept in _listMagicSquare so setDeadAnime can destroy them.
 */
using UnityEngine;

/// <summary>
/// 敵[ボス・王]制御
/// </summary>
public class GM_Enemy_Boss_King00 : GM_Enemy {
	/////////////////////////////////////////////////////////////////////////////
	// public変数
	/////////////////////////////////////////////////////////////////////////////

	public GameObject		_objBody;					//!<ボディへの参照
	public GameObject		_objShadow;					//!<影（訂正無し）への参照
	public GameObject		_objDeadEF00;				//!<死亡エフェクト No.00への参照
	public GameObject		_objDeadEF01;				//!<死亡エフェクト No.01への参照
	/// <summary>
	/// Fired through _clsEnemy.addAttack with its own speed and angle, unlike the fire characters
	/// made with createChara.
	/// </summary>
	public GameObject		_pfAttack;					//!<攻撃プレハブへの参照（火）
	public GameObject		_pfMagicSquare;				//!<魔法陣プレハブへの参照
	/// <summary>
	/// Instantiated once in setDeadAnime and initialized at the boss position to clear attacks on
	/// screen.
	/// </summary>
	public GameObject		_pfResetAttack;				//!<画面内の攻撃のリセットプレハブへの参照


	/////////////////////////////////////////////////////////////////////////////
	// private変数
	/////////////////////////////////////////////////////////////////////////////

	public enum ACTION {								// 行動
		/// <summary>
		/// Traced order: IN, TRANSFORM, then WAVE_WAIT, FIRE_ATTACK, FIRE_WAIT, WAVE_ATTACK and
		/// back to WAVE_WAIT, so the first attack after transforming is the aimed fire.
		/// </summary>
		IN,													// イン（登場中）
		TRANSFORM,											// 変身中
		FIRE_ATTACK,										// 攻撃中（炎）
		FIRE_WAIT,											// 攻撃後の待機（炎）
		WAVE_ATTACK,										// 攻撃中（波状）
		WAVE_WAIT,											// 攻撃後の待機（波状）
	};
	/// <summary>
	/// Passed to movePosition once per update call while in IN.
	/// </summary>
	private const float			MOVE_SPEED						= 0.05f;			// 移動速度
	/// <summary>
	/// Descent ends on the first frame where y is at or below this value, and the position is then
	/// snapped to exactly this value.
	/// </summary>
	private const float			STOP_POS_Y						= 2.9f;				// 停止位置（Y座標）
	/// <summary>
	/// Measured from _stopTime; with one shot per FIRE_TIME this gives about 80 shots per fire
	/// phase.
	/// </summary>
	private const float			ACTION_FIRE_ATTACK_TIME			= 8.0f;				// 行動時間（炎攻撃）
	/// <summary>
	/// With WAVE_TIME at 0.8 this fits four volleys, at roughly 0.8, 1.6, 2.4 and 3.2 seconds into
	/// the phase.
	/// </summary>
	private const float			ACTION_WAVE_ATTACK_TIME			= 3.4f;				// 行動時間（波状攻撃）
	private const float			ACTION_WAIT_TIME				= 1.5f;				// 攻撃後の待機時間
	/// <summary>
	/// Compared in updateDead against the time since _timeState.
	/// </summary>
	private const float			DEAD_TIME						= 2.7f;				// 消滅するまでの時間

	private const float			FIRE_ATTACK_SPEED				= 0.08f;			// 攻撃移動速度（炎弾）
	/// <summary>
	/// Interval between shots in FIRE_ATTACK; at most one shot per update call, with any overshoot
	/// carried into the next interval.
	/// </summary>
	private const float			FIRE_TIME						= 0.1f;				// 生成するまでの移動時間（炎弾）
	/// <summary>
	/// The aim angle gets a uniform random offset in [-50, 50] degrees.
	/// </summary>
	private const float			FIRE_RANDOM_ROT					= 50.0f;			// 回転に対するランダムの幅（炎弾）
	/// <summary>
	/// One shot in every four (when _countFire is 0) is an addAttack projectile; the other three
	/// are fire characters.
	/// </summary>
	private const int			FIRE_COUNT_CHANGE				= 4;				// ランダムで発射するまでのカウント
	
	private const float			WAVE_ATTACK_SPEED				= 0.1f;				// 攻撃移動速度（波状）
	private const float			WAVE_TIME						= 0.8f;				// 生成するまでの移動時間（波状）

	/// <summary>
	/// Interval between minor-enemy spawns, which run in every phase after TRANSFORM.
	/// </summary>
	private const float			SPAWN_TIME						= 0.8f;				// スポーン時間

	/// <summary>
	/// Read by the phase-end checks; reset on every phase transition.
	/// </summary>
	private ACTION				_action;											// 行動
	private float				_stopTime;											// 止まっている時間
	private float				_attackTime;										// 攻撃時間
	private float				_spawnTime;											// スポーン時間
	/// <summary>
	/// Alternates 0, 1, 0, ... to pick the left or right row of SPAWN_ZAKO_POS.
	/// </summary>
	private int					_indexSpawnPos;										// スポーン位置
	/// <summary>
	/// Cycles 0 to 3 and is not reset between phases.
	/// </summary>
	private int					_countFire;											// 炎弾発射のカウント
	/// <summary>
	/// Not assigned in init; it is filled only when TRANSFORM ends.
	/// </summary>
	private GameObject[]		_listMagicSquare;									// 追加した魔法陣の参照リスト
	private GM_EnemyManager		_clsEnemy;											//!<敵管理クラス参照用
	private GM_BossStatus		_clsStatusUI;										//!<ステータスUIへの参照


	/////////////////////////////////////////////////////////////////////////////
	// private定数
	/////////////////////////////////////////////////////////////////////////////

	private readonly Vector2	SPAWN_FIRE_POS		= new Vector2(0.0f, -0.4f);		// 炎弾スポーン位置
	/// <summary>
	/// Fifteen offsets from the boss, x from -3.5 to 3.5 in steps of 0.5; the row count must match
	/// the column count of WAVE_PATTERN.
	/// </summary>
	private readonly float[,]	WAVE_ATTACK_POS		= {								// 波状攻撃位置（x,y)
														{-3.5f, -0.3f}, {-3.0f, -0.3f}, {-2.5f, -0.3f}, {-2.0f, -0.3f}, {-1.5f, -0.3f},
														{-1.0f, -0.3f}, {-0.5f, -0.3f}, { 0.0f, -0.3f}, { 0.5f, -0.3f}, { 1.0f, -0.3f},
														{ 1.5f, -0.3f}, { 2.0f, -0.3f}, { 2.5f, -0.3f}, { 3.0f, -0.3f}, { 3.5f, -0.3f}
													  };
	/// <summary>
	/// Absolute world positions, not offsets from the boss; used for the magic squares and, lowered
	/// by 0.3, for spawns.
	/// </summary>
	private readonly float[,]	SPAWN_ZAKO_POS		= {								// ザコ敵スポーン位置（x,y)
														{-2.8f, 0.64f}, {2.8f, 0.64f}
													  };
	/// <summary>
	/// One row is picked per volley: true makes a fire character in that column, false an addAttack
	/// projectile. Row 0 is all fire characters; rows 1 to 3 put a five-wide band of them at
	/// columns 1–5, 5–9 and 9–13.
	/// </summary>
	private readonly bool[,]	WAVE_PATTERN		= {								// 波状攻撃パターン（x)
														{ true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true},
														{false,  true,  true,  true,  true,  true, false, false, false, false, false, false, false, false, false},
														{false, false, false, false, false,  true,  true,  true,  true,  true, false, false, false, false, false},
														{false, false, false, false, false, false, false, false, false,  true,  true,  true,  true,  true, false}
													  };
	/// <summary>
	/// Seventeen kinds, each equally likely per spawn.
	/// </summary>
	private readonly GM_EnemyList.ENEMY[]	ENEMY_KIND				= {				// スポーンする敵の種類
														GM_EnemyList.ENEMY.BAT_00,
														GM_EnemyList.ENEMY.BAT_01,
														GM_EnemyList.ENEMY.BAT_02,
														GM_EnemyList.ENEMY.BAT_03,
														GM_EnemyList.ENEMY.GHOST_00,
														GM_EnemyList.ENEMY.GHOST_01,
														GM_EnemyList.ENEMY.GHOST_02,
														GM_EnemyList.ENEMY.GHOST_03,
														GM_EnemyList.ENEMY.SCORPION_00,
														GM_EnemyList.ENEMY.SCORPION_01,
														GM_EnemyList.ENEMY.SKELETON_00,
														GM_EnemyList.ENEMY.SKELETON_01,
														GM_EnemyList.ENEMY.SKELETON_02,
														GM_EnemyList.ENEMY.SNAKE_00,
														GM_EnemyList.ENEMY.SNAKE_01,
														GM_EnemyList.ENEMY.SNAKE_02,
														GM_EnemyList.ENEMY.BOSS_KING_ZAKO_00,
													  };


	/////////////////////////////////////////////////////////////////////////////
	// 初期化処理（必須）
	/////////////////////////////////////////////////////////////////////////////
	public override void init(float x, float y) {
		// 初期設定
		base.init(x, y);
		// Starts in IN with the collider off below, so the boss cannot be hit until TRANSFORM
		// ends.
		_action				= ACTION.IN;
		_attackTime			= Time.time;
		_indexSpawnPos		= 0;
		_countFire			= 0;

		// 当たり判定のオフ
		GetComponent<Collider2D>().enabled				= false;

		// 参照クラスの取得
		_clsEnemy = GameObject.Find("objEnemy").GetComponent<GM_EnemyManager>();
		// Both lookups rely on scene objects with these names; the UI is then set up with the
		// starting life.
		_clsStatusUI = GameObject.Find("BossStatus").GetComponent<GM_BossStatus>();

		// ステータスUIの生成
		_clsStatusUI.init(_life);
	}

	/////////////////////////////////////////////////////////////////////////////
	// 更新処理（必須）
	/////////////////////////////////////////////////////////////////////////////
	public override void update(float move) {
		base.update(move);

		// Phase logic and spawning stop once dead, but the Z change and status UI update below
		// still run every frame.
		if (_state != STATE.DEAD) {
			switch(_action) {
			  case ACTION.IN:					update_ActionIn();					break;
			  case ACTION.TRANSFORM:			update_ActionTransform();			break;
			  case ACTION.FIRE_ATTACK:			update_ActionFireAttack();			break;
			  case ACTION.FIRE_WAIT:			update_ActionFireWait();			break;
			  case ACTION.WAVE_ATTACK:			update_ActionWaveAttack();			break;
			  case ACTION.WAVE_WAIT:			update_ActionWaveWait();			break;
			}

			// Spawning starts only after the transform, timed from the _spawnTime reset when
			// TRANSFORM ends.
			if (_action != ACTION.IN && _action != ACTION.TRANSFORM) {
				update_ActionSpawn();
			}
		}
		
		// Z座標の変更
		changePositionZ();

		// ステータスUIの更新
		_clsStatusUI.update(_life);
	}

	// 移動時の更新
	protected override void updateMove(float move) {
	}

	// 死亡時の更新
	protected override void updateDead(float move) {
		// 色を白に
		setColor(1.0f, 1.0f, 1.0f);

		// 一定時間たったら削除
		if (Time.time - _timeState >= DEAD_TIME) {
			// After DEAD_TIME seconds in the dead state, the boss is flagged for deletion, the
			// status UI is ended and the player's normal speed is restored, undoing setSpeed_Stop
			// from update_ActionIn.
			_flgDel = true;

			// ステータスUIの終了
			_clsStatusUI.end();

			// プレイヤーの速度を戻す
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Normal();
		}
	}

	// ACTION：登場中
	private void update_ActionIn() {
		// 画面上部へ移動
		movePosition(0.0f, -MOVE_SPEED);

		// 画面上部に到達したら移動終了とする
		if (transform.position.y <= STOP_POS_Y) {
			// All three clocks are reset here; they are reset again when TRANSFORM ends, so attack
			// and spawn timing effectively start from then.
			_action = ACTION.TRANSFORM;
			_stopTime = Time.time;
			_attackTime = Time.time;
			_spawnTime = Time.time;
			// Snapping removes the overshoot, of up to MOVE_SPEED, left by the last step.
			setPositionY(STOP_POS_Y);

			// プレイヤーの速度を落とす
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Stop();

			// アニメーションを開始
			_objBody.GetComponent<Animator>().SetTrigger("trgTransform");
			GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.ENEMY_BOSS_TRANSFORM_00);
		}
	}

	// ACTION：変身中
	private void update_ActionTransform() {
		// アニメーション終了後攻撃開始へ
		if (_objBody.GetComponent<CMN_AnimatorFlag>().flgOn) {
			// Going to WAVE_WAIT instead of an attack gives an ACTION_WAIT_TIME pause of 1.5 s
			// before the first FIRE_ATTACK.
			_action = ACTION.WAVE_WAIT;
			_stopTime = Time.time;
			_attackTime = Time.time;
			_spawnTime = Time.time;
			// From here on the boss can be hit.
			GetComponent<Collider2D>().enabled				= true;

			// 魔法陣追加
			int lenLoop = SPAWN_ZAKO_POS.GetLength(0);
			// One magic square per spawn point, at z 700, kept for removal in setDeadAnime.
			_listMagicSquare = new GameObject[lenLoop];
			for (int ii=0; ii<lenLoop; ii++) {
				GameObject obj = Instantiate(_pfMagicSquare);
				obj.transform.position = new Vector3(SPAWN_ZAKO_POS[ii, 0], SPAWN_ZAKO_POS[ii, 1], 700.0f);
				_listMagicSquare[ii] = obj;
			}

			// アニメーションの変更
			_objBody.GetComponent<Animator>().SetTrigger("trgBattle");
			GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.ENEMY_BOSS_LAST_SHOUT_00);
		}
	}

	// ACTION：攻撃炎
	private void update_ActionFireAttack() {
		// 攻撃を発射
		float passedTime = Time.time - _attackTime;
		// Example: if _attackTime is 0.13 s in the past, one shot fires and _attackTime becomes
		// now minus 0.03, so the next shot comes 0.07 s later; even a long frame fires only one
		// shot.
		if (passedTime >= FIRE_TIME) {
			// プレイヤー位置に向かって発射
			Vector3 posPlayer = GameObject.Find("objPlayer").transform.position;
			// Direction from the muzzle point (boss position plus SPAWN_FIRE_POS) to the player.
			float diffX = posPlayer.x - transform.position.x - SPAWN_FIRE_POS.x;
			float diffY = posPlayer.y - transform.position.y - SPAWN_FIRE_POS.y;
			float rotation = Mathf.Atan2(diffY, diffX);			// ラジアン角度
			// Atan2 returns radians, converted to degrees before the random spread is added; a
			// player straight below gives -90, so an angle between -140 and -40.
			float angle = (rotation * Mathf.Rad2Deg) + Random.Range(-FIRE_RANDOM_ROT, FIRE_RANDOM_ROT);

			// 炎の発射
			if (_countFire == 0) {
				// 攻撃発射
				_clsEnemy.addAttack(_pfAttack, transform.position.x + SPAWN_FIRE_POS.x, transform.position.y + SPAWN_FIRE_POS.y, FIRE_ATTACK_SPEED, angle);
			} else {
				// 弾としての炎発射
				GameObject obj = _clsEnemy.createChara(GM_EnemyList.ENEMY.BOSS_KING_FIRE_00, transform.position.x + SPAWN_FIRE_POS.x, transform.position.y + SPAWN_FIRE_POS.y);
				// The direction is set after creation because createChara takes only a position.
				GM_Enemy_Fire00 clsFire = obj.GetComponent<GM_Enemy_Fire00>();
				clsFire.setDirection(angle);
			}
			
			_countFire++;
			// Wraps the counter so the projectile-versus-character choice repeats every four
			// shots.
			if (_countFire >= FIRE_COUNT_CHANGE) {
				_countFire = 0;
			}

			// 経過時間補正
			_attackTime = Time.time - (passedTime - FIRE_TIME);
		}

		// 攻撃時間の終了チェック
		if (Time.time - _stopTime >= ACTION_FIRE_ATTACK_TIME) {
			// Only _stopTime is reset; _attackTime is reset when FIRE_WAIT ends.
			_action = ACTION.FIRE_WAIT;
			_stopTime = Time.time;
		}
	}

	// ACTION：炎攻撃待機
	private void update_ActionFireWait() {
		if (Time.time - _stopTime >= ACTION_WAIT_TIME) {
			// Resetting _attackTime makes the first volley come a full WAVE_TIME after the phase
			// starts.
			_action = ACTION.WAVE_ATTACK;
			_stopTime = Time.time;
			_attackTime = Time.time;
		}
	}

	// ACTION：波状攻撃
	private void update_ActionWaveAttack() {
		// 攻撃を発射
		float passedTime = Time.time - _attackTime;
		// Uses the same overshoot carry as update_ActionFireAttack.
		if (passedTime >= WAVE_TIME) {
			// どの種類を発射するかのパターンを決める
			int pattern = Random.Range(0, WAVE_PATTERN.GetLength(0));

			// パターンに応じて攻撃が当たるか、弾になるのを決める
			int len = WAVE_ATTACK_POS.GetLength(0);
			// The integer Random.Range above excludes its upper bound, so pattern is 0 to 3; each
			// of the 15 columns then fires at 270 degrees.
			for (int ii=0; ii<len; ii++) {
				// A true column makes a fire character; a false one makes a projectile at
				// WAVE_ATTACK_SPEED.
				if (WAVE_PATTERN[pattern, ii]) {
					// 弾としての炎発射
					GameObject obj = _clsEnemy.createChara(GM_EnemyList.ENEMY.BOSS_KING_FIRE_00, transform.position.x + WAVE_ATTACK_POS[ii, 0], transform.position.y + WAVE_ATTACK_POS[ii, 1]);
					GM_Enemy_Fire00 clsFire = obj.GetComponent<GM_Enemy_Fire00>();
					clsFire.setDirection(270.0f);
				} else {
					// 攻撃発射
					_clsEnemy.addAttack(_pfAttack, transform.position.x + WAVE_ATTACK_POS[ii, 0], transform.position.y + WAVE_ATTACK_POS[ii, 1], WAVE_ATTACK_SPEED, 270.0f);
				}
			}

			// 経過時間補正
			_attackTime = Time.time - (passedTime - WAVE_TIME);
		}

		// 攻撃時間の終了チェック
		if (Time.time - _stopTime >= ACTION_WAVE_ATTACK_TIME) {
			// Goes back to WAVE_WAIT, which leads to FIRE_ATTACK again and closes the loop.
			_action = ACTION.WAVE_WAIT;
			_stopTime = Time.time;
		}
	}

	// ACTION：波状行動後の待機
	private void update_ActionWaveWait() {
		if (Time.time - _stopTime >= ACTION_WAIT_TIME) {
			// Resets _attackTime so the first aimed shot comes FIRE_TIME after the phase starts.
			_action = ACTION.FIRE_ATTACK;
			_stopTime = Time.time;
			_attackTime = Time.time;
		}
	}

	// 雑魚敵のスポーン処理
	private void update_ActionSpawn() {
		// スポーン
		float passedTime = Time.time - _spawnTime;
		// At most one spawn per call, with the overshoot carried into the next interval.
		if (passedTime >= SPAWN_TIME) {
			int kind = Random.Range(0, ENEMY_KIND.Length);
			// Spawns 0.3 below the magic square at the same point.
			_clsEnemy.createChara(ENEMY_KIND[kind], SPAWN_ZAKO_POS[_indexSpawnPos, 0], SPAWN_ZAKO_POS[_indexSpawnPos, 1] - 0.3f);
			_indexSpawnPos++;
			// Wraps after index 1, matching the two rows of SPAWN_ZAKO_POS.
			if (_indexSpawnPos > 1) {
				_indexSpawnPos = 0;
			}

			// 経過時間補正
			_spawnTime = Time.time - (passedTime - SPAWN_TIME);
		}
	}

	// 色設定
	protected override void setColor(float r, float g, float b) {
		// Tints only the body sprite, with alpha kept at 1; updateDead calls this with white every
		// frame.
		_objBody.GetComponent<SpriteRenderer>().material.color = new Color(r, g, b, 1.0f);
	}

	// 死亡アニメーションの設定
	protected override void setDeadAnime() {
		// 回転を元に戻す
		setRotation(0);

		// 死亡アニメーション
		_objBody.GetComponent<Animator>().SetTrigger("trgDead");

		// 死亡エフェクトのアニメーション
		_objDeadEF00.GetComponent<Animator>().SetTrigger("trgPlay");
		_objDeadEF01.GetComponent<Animator>().SetTrigger("trgPlay");

		// 攻撃を消す
		GameObject obj = Instantiate(_pfResetAttack);
		GM_PlayerAttack clsAtk = obj.GetComponent<GM_PlayerAttack>();
		// The reset prefab is initialized through GM_PlayerAttack at the boss position, with both
		// other arguments zero.
		clsAtk.init(transform.position, 0.0f, 0.0f);

		// 魔法陣を消す
		int lenLoop = _listMagicSquare.GetLength(0);
		// Destroys each magic square created when TRANSFORM ended.
		for (int ii=0; ii<lenLoop; ii++) {
			Destroy(_listMagicSquare[ii]);
		}
		
		// サウンド再生
		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00);
	}
}
