/*
 * Plays three sound effects, each through its own CMN_AudioPlayer built in Awake on this object
 * with the clip assigned in the inspector. play picks one player by kind, while pause and resume
 * act on all three together.
 */
using UnityEngine;

public class SBG_AudioSE : MonoBehaviour
{
	public enum KIND
	{
		BALL_PUSH,		// ボール押し出し
		GET_MONEY,		// 賞金獲得
		HORSE,			// 馬
	}

	public AudioClip _clipBallPush;		// SE_BallPush
	public AudioClip _clipGetMoney;		// SE_GetMoney
	public AudioClip _clipHorse;		// SE_Horse

	// 内部で使うデータ
	private CMN_AudioPlayer _plBallPush;
	private CMN_AudioPlayer _plGetMoney;
	private CMN_AudioPlayer _plHorse;


	/// <summary>
	/// The players are built in Awake, so they exist before any other script's Start can call play.
	/// </summary>
	private void Awake()
	{
		_plBallPush = new CMN_AudioPlayer();
		_plBallPush.init( gameObject, _clipBallPush, false );

		_plGetMoney = new CMN_AudioPlayer();
		_plGetMoney.init( gameObject, _clipGetMoney, false );

		_plHorse = new CMN_AudioPlayer();
		_plHorse.init( gameObject, _clipHorse, false );
	}

	// 指定したSEを再生する
	public void play( KIND kind )
	{
		switch( kind )
		{
		case KIND.BALL_PUSH:
			_plBallPush.play();
			break;
		case KIND.GET_MONEY:
			_plGetMoney.play();
			break;
		case KIND.HORSE:
			_plHorse.play();
			break;
		}
	}

	// 再生停止
	public void pause()
	{
		_plBallPush.pause();
		_plGetMoney.pause();
		_plHorse.pause();
	}

	// 再生再開
	public void resume()
	{
		_plBallPush.resume();
		_plGetMoney.resume();
		_plHorse.resume();
	}
}
