/*
 * Launches balls from a drag on the power gauge and tracks every ball in flight. A shot can start
 * only while balls are held and the 0.5 s cooldown has ended. A press records the start point,
 * dragging updates the gauge, and release fires one ball and starts the cooldown, which ends by
 * resetting the gauge. Every frame, update also runs each live ball's update and destroys balls
 * that fall to DESTROY_POS_Y.
 */
using System.Collections;
using UnityEngine;

public class SBG_BallManager : MonoBehaviour
{
	private const float CREATE_POS_X = 3.18f;				// ボールが作成される位置
	private const float CREATE_POS_Y = -2.6f;
	public const float DESTROY_POS_Y = -6.0f;				// ボールが消去される位置
	private const float TIME_SHOOT = 0.5f;					// 次のボールを発射できるまでの時間
	private const float POWER_OFFSET = 10.0f;				// 飛ばす力のオフセット

	public enum BALL_KIND
	{
		NORMAL,			// 通常のボール
		SP,				// SPボール
	}

	public GameObject _pfBall_Normal;		// ボールのプレハブ（通常）
	public GameObject _pfBall_SP;			// ボールのプレハブ（SP）
	public CMN_Touch _touchPowerGauge;		// パワーゲージ用タッチ情報
	public SBG_PowerGauge _clsPowerGauge;		// パワーゲージのインスタンスを取得

	// 内部で使うデータ
	private ArrayList _listBall;
	/// <summary>
	/// Balls held but not yet shot; addBall raises it and each release lowers it by one.
	/// </summary>
	private int _countBall;
	private Vector2 _posTouchStart;
	private float _timeShoot;
	/// <summary>
	/// False during the cooldown after a shot, which blocks new touches until TIME_SHOOT has
	/// passed.
	/// </summary>
	private bool _flgShoot;
	/// <summary>
	/// Set only by a press on the gauge, so a move or release whose press was not seen while
	/// shooting was allowed does nothing.
	/// </summary>
	private bool _flgTouch;
	

	// プロパティ
	public int countBall { get { return _countBall; } }

	void Awake()
	{
		_listBall = new ArrayList();
		_countBall = 0;
		_timeShoot = 0f;
		_flgShoot = true;
		_flgTouch = false;
	}

	public void update()
	{
		// 次のボールを発射するかどうか判定
		if( _countBall > 0 && _flgShoot == true )
		{
			// 発射用ボールの押し出し
			CMN_Touch.TOUCH_STATE touchPowerGauge = _touchPowerGauge.checkTouch_Single();
			if( touchPowerGauge == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				_flgTouch = true;
				_posTouchStart = _touchPowerGauge.getTouchPosition();
			}
			else if( _flgTouch == true && touchPowerGauge == CMN_Touch.TOUCH_STATE.MOVE )
			{
				_clsPowerGauge.getPower( _posTouchStart.y, _touchPowerGauge.getTouchPosition().y );
			}
			else if( _flgTouch == true && touchPowerGauge == CMN_Touch.TOUCH_STATE.END )
			{
				_flgShoot = false;
				_flgTouch = false;
				_timeShoot = 0f;
				shootBall_Default( BALL_KIND.NORMAL, CREATE_POS_X, CREATE_POS_Y );
				_countBall--;
			}
		}

		// 一定時間でゲージを戻す処理
		if( _flgShoot == false )
		{
			_timeShoot += Time.deltaTime;
			if( _timeShoot >= TIME_SHOOT )
			{
				_flgShoot = true;
				_clsPowerGauge.resetGauge();
			}
		}

		// 消えるボールを調査する処理
		int num = _listBall.Count;
		// Walks the list backwards so RemoveAt does not shift the entries still to be visited.
		for( int i = num-1; i >= 0; i-- )
		{
			// ボールの１球１球で判定する
			GameObject obj = (GameObject)_listBall[i];
			obj.GetComponent<SBG_Ball>().update();
			if( obj.transform.position.y <= DESTROY_POS_Y )
			{
				Object.Destroy( obj );
				_listBall.RemoveAt( i );
			}
		}
	}

	// ボールを通常の発射方法で飛ばす
	public void shootBall_Default( BALL_KIND kind, float posX, float posY )
	{
		float forceX = 0;
		// The upward force is the gauge value for the drag from the recorded start to the current
		// touch, plus a random offset from -10 to 10; the horizontal force is zero. A gauge value
		// of 300 gives a force between 290 and 310.
		float forceY = _clsPowerGauge.getPower( _posTouchStart.y, _touchPowerGauge.getTouchPosition().y ) + Random.Range( -POWER_OFFSET, POWER_OFFSET );
		createBall( kind, posX, posY, forceX, forceY );
		GameObject.Find( "audioSE" ).GetComponent<SBG_AudioSE>().play( SBG_AudioSE.KIND.BALL_PUSH );
	}
	// ボールを増幅器を通して飛ばす
	public void shootBall_Amplifier( float posX, float posY, float forceX, float forceY )
	{
		GameObject obj = createBall( BALL_KIND.NORMAL, posX, posY, forceX, forceY );
		// Marks the ball so checkTouchAmplifier can later tell it came through the amplifier; this
		// path skips the sound and the held-ball count.
		obj.GetComponent<SBG_Ball>().touchAmplifier();
	}

	private GameObject createBall( BALL_KIND kind, float posX, float posY, float forceX, float forceY )
	{
		GameObject pfBall;
		switch( kind )
		{
		default:
		// Any other kind falls through to the normal prefab.
		case BALL_KIND.NORMAL:		pfBall = _pfBall_Normal;	break;
		case BALL_KIND.SP:			pfBall = _pfBall_SP;		break;
		}

		// ゲーム開始時にProjectに並べたボールのプレハブから複製を作成
		GameObject obj = Instantiate( pfBall );
		obj.transform.position = new Vector3( posX, posY, obj.transform.position.z );
		obj.GetComponent<Rigidbody2D>().AddForce( new Vector2( forceX, forceY ) );
		_listBall.Add( obj );
		return obj;
	}

	// ボタンの有効無効切り替え
	public void setButtonEnabled( bool enabled )
	{
		_touchPowerGauge.gameObject.GetComponent<BoxCollider2D>().enabled = enabled;
	}

	// ボールの追加
	public void addBall( int num )
	{
		_countBall += num;
	}
	// ボール保持数の合計を返す
	public int getBallNum_Total()
	{
		// Counts held balls plus those still in flight, so it reaches zero only after the last
		// shot ball is destroyed.
		return _countBall + _listBall.Count;
	}
	// ボールが消滅する目安になる位置を返す
	public static Vector3 getDestroyPosition()
	{
		return new Vector3( 0f, -12f );
	}
}
