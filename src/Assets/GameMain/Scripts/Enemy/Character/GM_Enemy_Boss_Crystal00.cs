/*
 * Drives a crystal boss that scrolls down to a fixed height and then circles an ellipse while
 * shooting at the player and calling in minions. On reaching the stop height it stops the player
 * manager's speed, enables its collider and places one magic-square object at each of five fixed
 * screen spots. From then on each update moves it one degree along the ellipse, fires an aimed
 * shot every 1.5 s and creates one minion every 0.5 s at a random spot that differs from the last.
 * On death the magic squares are destroyed, and updateDead later ends the health bar and restores
 * the speed.
 */
using UnityEngine;

/// =============================================== ///
/** クリスタル_1面大ボスクラス*/
/// =============================================== ///
public class GM_Enemy_Boss_Crystal00 : GM_Enemy 
{
	// 定数宣言 ===================================== //
	/// <summary>移動の速度</summary>
	private const float MOVE_SPEED = 0.05f;
	/// <summary>停止座標Y</summary>
	private const float STOP_POS_Y = 3.2f;
	/// <summary>移動可能エリアX</summary>
	private const float MOVE_AREA_X = 2.0f;
	/// <summary>移動可能エリアY</summary>
	private const float MOVE_AREA_Y = 1.25f;
	/// <summary>移動時の回転</summary>
	private const float MOVE_ROT_SPEED = 1.0f;
	/// <summary>死んだ後の時間</summary>
	private const float DEAD_TIME = 2.7f;
	/// <summary>攻撃の間隔</summary>
	private const float ATTACK_TIME = 1.5f;
	/// <summary>攻撃の速度</summary>
	private const float ATTACK_SPEED = 0.1f;
	/// <summary>攻撃を回転させる</summary>
	private const float ATTACK_ROT = 45f;
	/// <summary>ザコを出す間隔</summary>
	private const float SPAWN_TIME = 0.5f;

	// enum宣言 ===================================== //
	// 行動
	public enum ACTION
	{
		/// <summary>
		/// IN runs once after init; SHOOT then repeats until the boss dies.
		/// </summary>
		IN,			// 登場
		SHOOT,		// 撃ち出す
	}

	// 変数宣言 ===================================== //
	public GameObject _objBody;		// 本体
	public GameObject _objDeadEF00;		// 破壊時のエフェクト00
	public GameObject _objDeadEF01;		// 破壊時のエフェクト01
	/// <summary>敵の攻撃オブジェクト</summary>
	public GameObject _pfAttack;
	/// <summary>出現させる魔方陣</summary>
	public GameObject _pfMagicSquare;
	/// <summary>味方に当たった時のリセット攻撃</summary>
	public GameObject _pfResetAttack;
	/// <summary>行動</summary>
	private ACTION _action;
	/// <summary>攻撃計測</summary>
	private float _attackTime;
	/// <summary>ザコを出す計測</summary>
	private float _spawnTime;
	/// <summary>回転レート</summary>
	private float _moveRot;
	/// <summary>スポーン時のインデックス</summary>
	private float _spawnIndexBefore;
	/// <summary>魔方陣リスト</summary>
	private GameObject[] _listMagicSquare;
	/// <summary>敵の管理参照</summary>
	private GM_EnemyManager _clsEnemy;
	/// <summary>Bossの状態参照</summary>
	private GM_BossStatus _clsStatusUI;

	// ザコ生成位置(画面上の座標) x,y
	private readonly float[,] SPAWN_ZAKO_POS = new float[,]
										{ {  0.0f,  2.0f },			// 中央

										  { -1.2f,  4.0f },			// 上左へ
										  { -2.7f,  3.0f },			// 左

										  {  1.2f,  4.0f },			// 上右へ
										  {  2.7f,  3.0f } };		// 右
	// ザコの種類
	private readonly GM_EnemyList.ENEMY[] SPAWN_ZAKO_KIND = new GM_EnemyList.ENEMY[]
										{ 	GM_EnemyList.ENEMY.BOSS_CRYSTAL_01, GM_EnemyList.ENEMY.BOSS_CRYSTAL_01, 
		                               		GM_EnemyList.ENEMY.BOSS_CRYSTAL_01, GM_EnemyList.ENEMY.BOSS_CRYSTAL_01, 
		                               		GM_EnemyList.ENEMY.BOSS_CRYSTAL_01 };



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
		// Both timers are reset again on arrival, so shooting and spawning count from the stop,
		// not from spawn.
		_attackTime = Time.time;
		_spawnTime = Time.time;
		// Kept off during entry so the boss cannot be hit until it stops.
		GetComponent<Collider2D>().enabled = false;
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
			// The entry step uses the scroll amount, so the boss comes down at the scroll speed.
			case ACTION.IN:		update_ActionIn(move);	break;	// 登場
			case ACTION.SHOOT:	update_ActionShoot();	break;	// 撃ち出す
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
			// After DEAD_TIME (2.7 s) from the state change, _flgDel is raised, the health bar
			// ends and the scroll speed stopped on entry is restored.
			_flgDel = true;
			_clsStatusUI.end();
			// PlayerManagerのスピードを元に戻す
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Normal();
		}
	}

	/** 登場行動
	 */
	private void update_ActionIn(float move)
	{
		// スクロールに合わせて下に移動する
		movePosition(0f, -move);

		// 停止座標まで下りたら停止
		if(transform.position.y <= STOP_POS_Y)
		{
			// 撃ち出す行動に移行、ステータス初期化
			_action = ACTION.SHOOT;
			_attackTime = Time.time;
			_spawnTime = Time.time;
			_moveRot = 0f;
			// -1 matches no real index, so the first spawn can use any of the five spots.
			_spawnIndexBefore = -1;
			setPositionY(STOP_POS_Y);
			// PlayerManagerのスピードを止める
			GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Stop();
			GetComponent<Collider2D>().enabled = true;
			// 魔方陣がある数を出す
			int n = SPAWN_ZAKO_POS.GetLength(0);
			// 魔方陣を生成してザコの生成位置に合わせる
			_listMagicSquare = new GameObject[n];
			// One magic square per spawn spot, at z = 700; the array is kept so setDeadAnime can
			// destroy them all.
			for(int i = 0; i < n; i++)
			{
				GameObject obj = GameObject.Instantiate(_pfMagicSquare);
				obj.transform.position = new Vector3(SPAWN_ZAKO_POS[i, 0], SPAWN_ZAKO_POS[i, 1], 700f);
				_listMagicSquare[i] = obj;
			}
		}
	}

	/** 撃ち出す行動
	 */
	private void update_ActionShoot()
	{
		// 回転
		float rad = _moveRot * Mathf.Deg2Rad;
		// Ellipse of half-width 2.0 and half-height 1.25 centred at y = 1.95: at 0 degrees the
		// boss is at (0, 3.2), at 90 degrees at (2.0, 1.95); one lap takes 360 updates.
		float x = MOVE_AREA_X * Mathf.Sin(rad);
		float y = 1.95f + MOVE_AREA_Y * Mathf.Cos(rad);
		// Depth is derived from the height relative to _anchorPoint, so it follows the vertical
		// swing.
		float z = getPositionZ(y - _anchorPoint.y);
		setPosition(x, y, z);
		// The angle advances by MOVE_ROT_SPEED each update.
		_moveRot = getDeg360(_moveRot + MOVE_ROT_SPEED);

		// Playerを狙って撃つ
		float sp = Time.time - _attackTime;
		// sp is the time since the last shot; one aimed shot is fired when it reaches 1.5 s.
		if(sp >= ATTACK_TIME)
		{
			Vector3 pos = GameObject.Find("objPlayer").transform.position;
			float dx = pos.x - transform.position.x;
			float dy = pos.y - transform.position.y;
			float rot = Mathf.Atan2(dy,dx);
			// This angle is passed on as Atan2 returns it, from -180 to 180, without wrapping to
			// 0..360.
			float deg = rot * Mathf.Rad2Deg;

			// Playerに向けて攻撃を射出する
			_clsEnemy.addAttack(_pfAttack, transform.position.x,transform.position.y, ATTACK_SPEED, deg);
			// The overshoot past 1.5 s is kept so the average interval stays 1.5 s.
			_attackTime = Time.time - (sp - ATTACK_TIME);
		}

		// 定期的にザコを出現させる
		sp = Time.time - _spawnTime;
		// Reuses sp for the spawn timer; a minion is due every 0.5 s.
		if(sp >= SPAWN_TIME)
		{
			// 出現位置をランダムにする
			int index = 0;
			// Random.Range with ints excludes the upper bound, giving 0..4; the loop redraws until
			// the index differs from the previous one.
			do { index = Random.Range(0, SPAWN_ZAKO_POS.GetLength(0)); }while(index == _spawnIndexBefore);	// 一つ前に出現した座標から出現しない

			_spawnIndexBefore = index;
			// The minion appears 0.3 below its magic square, e.g. index 1 gives (-1.2, 3.7).
			_clsEnemy.createChara(SPAWN_ZAKO_KIND[index], SPAWN_ZAKO_POS[index, 0], SPAWN_ZAKO_POS[index, 1] -0.3f);		// 多少下に生成する
			// The overshoot past 0.5 s is kept so spawns stay on a steady 0.5 s rhythm.
			_spawnTime = Time.time - (sp - SPAWN_TIME);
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
		// Clears rotation before the death and effect triggers.
		setRotation(0f);
		_objBody.GetComponent<Animator>().SetTrigger("trgDead");
		_objDeadEF00.GetComponent<Animator>().SetTrigger("trgPlay");
		_objDeadEF01.GetComponent<Animator>().SetTrigger("trgPlay");
		// リセット攻撃を生成
		GameObject obj = GameObject.Instantiate(_pfResetAttack);
		// 座標、方向ベクトルの設定
		GM_PlayerAttack cls = obj.GetComponent<GM_PlayerAttack>();
		// The reset attack starts at the boss position with zero for both direction values.
		cls.init(transform.position, 0f, 0f);
		// 魔方陣を全て削除する
		int n = _listMagicSquare.GetLength(0);
		// Destroys every magic square created on arrival.
		for(int i = 0; i < n; i++)
			GameObject.Destroy(_listMagicSquare[i]);
		// サウンドの再生
		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00);
	}
}
