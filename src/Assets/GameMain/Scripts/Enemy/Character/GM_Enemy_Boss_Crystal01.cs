/*
 * Drives a minion of the crystal boss that appears, waits out a short spawn effect and then homes
 * in on the player with a limited turn rate. updateMove switches between a 0.5 s IN phase and
 * MOVE. In MOVE, each update turns the heading at most 0.5 degrees toward the player, steps _speed
 * along it and moves the Rigidbody2D to match. _flgDel is raised once the minion is more than
 * DESTROY_POS_Y1 above its anchor.
 */
using UnityEngine;

/// =============================================== ///
/** クリスタル_1面大ボスのザコクラス*/
/// =============================================== ///
public class GM_Enemy_Boss_Crystal01 : GM_Enemy 
{
	// 定数宣言 ===================================== //
	/// <summary>スポーンエフェクトの出る時間</summary>
	private const float READY_TIME = 0.5f;
	/// <summary>回転</summary>
	private const float MOVE_ROT = 0.5f;

	// enum宣言 ===================================== //
	// 行動
	public enum ACTION
	{
		IN,					// 登場
		MOVE,				// 移動中
	}

	// 変数宣言 ===================================== //
	/// <summary>行動</summary>
	private ACTION _action;
	/// <summary>スポーン終了の計測</summary>
	private float _stopTime;
	/// <summary>移動時の角度（ターンの際に必要になる）</summary>
	private float _moveRotBefore;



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
		// Each minion also stops the player manager's speed on creation; the bosses' updateDead
		// restores it.
		_stopTime = Time.time;
		// PlayerManagerのスピードを止める
		GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().setSpeed_Stop();
	}

	/** 移動の更新（オーバーライド）
	 * @param (move) スクロールの移動量
	 */
	protected override void updateMove(float move) 
	{
		// 行動
		switch(_action)
		{
			case ACTION.IN:		update_ActionIn();		break;	// 生成時
			case ACTION.MOVE:	update_ActionMove();	break;	// 移動中
		}
	}

	/** 生成時の行動
	 */
	private void update_ActionIn()
	{
		// 時間が経ったらスタート時の移動
		if(Time.time - _stopTime >= READY_TIME)
		{
			_action = ACTION.MOVE;
			_stopTime = Time.time;
			GetComponent<Rigidbody2D>().mass = 1;

			// プレイヤー側に回転させる
			Vector3 pos = GameObject.Find("objPlayer").transform.position;
			float dx = pos.x - transform.position.x;
			float dy = pos.y - transform.position.y;
			float rot = Mathf.Atan2(dy,dx);		// MoveVec作成
			// The heading starts as the direct angle to the player, so the first MOVE step heads
			// straight at it.
			_moveRotBefore = rot * Mathf.Rad2Deg;	// その角度を求める
		}
	}

	/** 移動中の行動
	 */
	private void update_ActionMove()
	{
		// Playerへの方向を求める
		Vector3 pos = GameObject.Find("objPlayer").transform.position;
		float dx = pos.x - transform.position.x;
		float dy = pos.y - transform.position.y;
		float rot = Mathf.Atan2(dy,dx);		// MoveVec作成
		float deg = rot * Mathf.Rad2Deg;	// その角度を求める
		deg = getDeg360(deg);				// 度数を変換する
		// 前回の角度と今回の角度の差を求める
		float v = deg - _moveRotBefore;
		// 180を超える回転は時間がかかるので逆ルートを通る
		if(v > 180)
			v -= 360;
		else if(v < -180)
			v += 360;
		// 回転の制限
		if(v > MOVE_ROT)
			deg = _moveRotBefore + MOVE_ROT;
		else if(v < -MOVE_ROT)
			deg = _moveRotBefore - MOVE_ROT;
		// deg is now at most MOVE_ROT = 0.5 degrees from the last heading, turning the short way
		// round: last heading 350 and player at 10 give v = -340, then 20, so deg = 350.5.
		deg = getDeg360(deg);				// 度数を変換する
		rot = deg * Mathf.Deg2Rad;

		// 移動量を計算
		_moveVec.x = _speed * Mathf.Cos(rot);
		// Each step is _speed long along the limited heading.
		_moveVec.y = _speed * Mathf.Sin(rot);

		// 既存の座標に移動量を足す
		movePosition(_moveVec.x, _moveVec.y);
		
		// 衝突判定
		Vector2 newPos = new Vector2(transform.position.x, transform.position.y);
		// The rigidbody is moved to the position movePosition just set, keeping the physics body
		// with the transform for collision checks.
		GetComponent<Rigidbody2D>().MovePosition(newPos);

		// 状態を保存する
		_moveRotBefore = deg;

		// 基準点から一定以上離れたら削除する
		if(transform.position.y - _anchorPoint.y > DESTROY_POS_Y1)
			_flgDel = true;
	}
}
