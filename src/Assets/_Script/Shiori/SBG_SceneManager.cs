/*
 * Runs the ball scene: Start sets gravity, plays the normal BGM and gives the ball manager 10
 * balls, then every Update advances the balls and requests Menu_Load whenever the total left is
 * zero or less.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SBG_SceneManager : MonoBehaviour
{
	private const int BALL_NUM = 10;				// 最初に持っているボールの数

	public SBG_BallManager _clsBallManager;		// ボール管理
	public SBG_AudioBGM _clsAudioBGM;			// BGM


	void Start()
	{
		// 重力オン（メニューでオフにしているため）
		Physics2D.gravity = new Vector2( 0.0f, -9.81f );

		// BGM再生
		_clsAudioBGM.play( SBG_AudioBGM.KIND.NORMAL_00 );

		// ボールを持たせる
		_clsBallManager.addBall( BALL_NUM );
	}

	void Update()
	{
		_clsBallManager.update();

		// ボールが全部なくなったらメニューへ戻る
		if( _clsBallManager.getBallNum_Total() <= 0 )
		{
			SceneManager.LoadScene( "Menu_Load" );
		}
	}
}
