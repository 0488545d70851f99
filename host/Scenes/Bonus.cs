// The bonus ball game (after an ad): pull the power gauge down and let go to launch balls.
using UnityEngine;

public static partial class Scenes {
	[Scene( "SBG_Load" )]
	static void SBG_Load() { loading( "SBG_Main" ); }

	[Scene( "SBG_Main" )]
	static void SBG_Main() {
		Build.common();
		// The background sits at z 10, farther from the cameras at z -10 than the objects placed
		// at z 0.
		Build.draw( Build.obj( "BG", null, 0, 0, 10 ), "sbg_bg" );

		// ボールのプレハブ
		GameObject ballNormal = ball( "pfBall_Normal", "sbg_ball_normal" );
		GameObject ballSP = ball( "pfBall_SP", "sbg_ball_sp" );

		// パワーゲージ（引っ張る場所と、溜まり具合のバー）
		CMN_Touch touch = Build.touch( "touchPowerGauge", null, 2.9f, -3.8f, 1.4f, 3.0f, "sbg_gauge_frame" );
		SBG_PowerGauge gauge = Build.add<SBG_PowerGauge>( "clsPowerGauge", null, 2.0f, -4.2f );
		gauge._objGauge = Build.obj( "objGauge", gauge.gameObject );
		Build.draw( gauge._objGauge, "sbg_gauge_bar" );
		// The bar's y scale starts at 0, so the gauge shows as empty.
		gauge._objGauge.transform.localScale = new Vector3( 1, 0, 1 );

		// The ball manager receives both ball prefabs, the pull area and the gauge.
		SBG_BallManager balls = Build.add<SBG_BallManager>( "clsBallManager" );
		balls._pfBall_Normal = ballNormal;
		balls._pfBall_SP = ballSP;
		balls._touchPowerGauge = touch;
		balls._clsPowerGauge = gauge;

		SBG_AudioSE se = Build.add<SBG_AudioSE>( "audioSE" );
		se._clipBallPush = Build.clip( "SE_BallPush" );
		se._clipGetMoney = Build.clip( "SE_GetMoney" );
		se._clipHorse = Build.clip( "SE_Horse" );
		SBG_AudioBGM bgm = Build.add<SBG_AudioBGM>( "clsAudioBGM" );
		// The BGM clip is 60 seconds long, not the default 1.
		bgm._clipNormal00 = Build.clip( "BGM_Normal00", 60f );

		// The scene manager is built last, once the ball manager and BGM it refers to exist.
		SBG_SceneManager manager = Build.add<SBG_SceneManager>( "SceneManager" );
		manager._clsBallManager = balls;
		manager._clsAudioBGM = bgm;
	}

	/// <summary>
	/// Each ball prefab gets a solid circle of radius 0.25 and a Rigidbody2D whose gravityScale is
	/// left as it is, unlike the enemy shots, which set it to 0.
	/// </summary>
	static GameObject ball( string name, string spriteName ) {
		GameObject pf = Build.prefab( name );
		Build.draw( pf, spriteName );
		Build.circle( pf, 0.25f );
		Build.add<Rigidbody2D>( pf );
		Build.add<SBG_Ball>( pf );
		return pf;
	}
}
