/*
 * Builds the stage-select screen from saved progress and turns the first press on a stage or
 * endless button into a scene change. init reads the highest cleared stage once and hides clear
 * stars and later stage buttons level by level. It also picks which world page is shown and loads
 * each endless best score into its score display. update polls the buttons while nothing is
 * chosen. A press stores the stage in the shared GM_Global, plays the start sound and records the
 * time, and once the interval has passed update loads the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_WindowQuest : MonoBehaviour
{
	/// <summary>
	/// Seconds, measured with Time.time, from the press to the scene load, so the start sound and
	/// pressed look show first.
	/// </summary>
	private const float TIME_INTERVAL_BTN = 0.8f;			// ボタンを押してからロード画面に移行するまでの間隔

	public CMN_Button _btnStage01;		// ステージ１ボタン
	public CMN_Button _btnStage02;		// 同じく、
	public CMN_Button _btnStage03;
	public CMN_Button _btnStage04;
	public CMN_Button _btnStage05;
	public CMN_Button _btnStage06;		// ステージ６ボタン
	public CMN_Button _btnStage07;
	public CMN_Button _btnStage08;
	public CMN_Button _btnStage09;		// ステージ９ボタン
	/// <summary>
	/// There is no stage 10 button; clearing stage 9 unlocks stage 11 directly.
	/// </summary>
	public CMN_Button _btnStage11;
	public CMN_Button _btnStage12;		// ステージ１２ボタン
	public CMN_Button _btnStage13;
	public CMN_Button _btnStage14;
	public CMN_Button _btnStage15;
	public CMN_Button _btnStage16;		// ステージ１６ボタン
	public CMN_Button _btnStage17;
	public CMN_Button _btnStage18;
	public CMN_Button _btnStage19;

	public CMN_Button _btnEndless01;	// エンドレスボタン
	public CMN_Button _btnEndless02;
	public CMN_Button _btnEndless03;
	public CMN_Button _btnEndless04;
	public GM_Score _clsScore_Endless01;	// エンドレス用スコア
	public GM_Score _clsScore_Endless02;	// 同じく
	public GM_Score _clsScore_Endless03;
	public GM_Score _clsScore_Endless04;	// ワールドエンドレス用スコア

	public CMN_Button _btnWorldChange;	// ワールド切替ボタン
	public GameObject _objWorldNormal;	// オブジェクト（通常ワールド）
	public GameObject _objWorldExtra;	// オブジェクト（エクストラワールド）

	// 変数
	private GM_Global _clsGlobal;		// グローバルデータ
	private float _time;				// 時間
	private bool _flgBtnOn;				// ボタン押したか
	/// <summary>
	/// Also mirrors the world toggle's look: true goes with setButtonOn and the extra-world object
	/// shown.
	/// </summary>
	private bool _flgWorld;				// TRUEでエクストラワールド


	public void init()
	{
		// GlobalCSのインスタンスを取得
		_clsGlobal = GameObject.Find( "objGlobal" ).GetComponent<GM_Global>();

		_time = 0;
		_flgBtnOn = false;

		// ワールド
		int clearStage = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.CLEAR_STAGE );
		// Clearing stage 9 unlocks the extra world and shows the toggle, and the screen starts on
		// the extra-world page; below that the toggle is hidden and only the normal world is
		// shown.
		if( clearStage < 9 )
		{
			_flgWorld = false;
			_btnWorldChange.gameObject.SetActive( false );
			_btnWorldChange.setButtonOff();
			_objWorldNormal.SetActive( true );
			_objWorldExtra.SetActive( false );
		}
		else
		{
			_flgWorld = true;
			_btnWorldChange.gameObject.SetActive( true );
			_btnWorldChange.setButtonOn();
			_objWorldNormal.SetActive( false );
			_objWorldExtra.SetActive( true );
		}

		// ステージ１９
		if( clearStage < 19 )
		{
			// The checks run from the highest stage down and add up: each threshold N that
			// clearStage is below hides stage N's clear star and the button for the stage after
			// it. With clearStage 5, every check from 6 up is true, so star 6 and buttons 7 and
			// later are hidden, while buttons 1 to 6 stay visible with stars 1 to 5 lit.
			_btnStage19.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
		}
		// ステージ１８
		if( clearStage < 18 )
		{
			_btnStage18.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage19.gameObject.SetActive( false );
			// Endless buttons unlock at fixed clears: endless 4 needs stage 18, endless 3 needs 9,
			// endless 2 needs 5 and endless 1 needs 1.
			_btnEndless04.gameObject.SetActive( false );
		}
		// ステージ１７
		if( clearStage < 17 )
		{
			_btnStage17.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage18.gameObject.SetActive( false );
		}
		// ステージ１６
		if( clearStage < 16 )
		{
			_btnStage16.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage17.gameObject.SetActive( false );
		}
		// ステージ１５
		if( clearStage < 15 )
		{
			_btnStage15.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage16.gameObject.SetActive( false );
		}
		// ステージ１４
		if( clearStage < 14 )
		{
			_btnStage14.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage15.gameObject.SetActive( false );
		}
		// ステージ１３
		if( clearStage < 13 )
		{
			_btnStage13.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage14.gameObject.SetActive( false );
		}
		// ステージ１２
		if( clearStage < 12 )
		{
			_btnStage12.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage13.gameObject.SetActive( false );
		}
		// ステージ１１
		if( clearStage < 11 )
		{
			_btnStage11.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage12.gameObject.SetActive( false );
		}
		// ステージ９
		if( clearStage < 9 )
		{
			_btnStage09.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage11.gameObject.SetActive( false );
			_btnEndless03.gameObject.SetActive( false );
		}
		// ステージ８
		if( clearStage < 8 )
		{
			_btnStage08.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage09.gameObject.SetActive( false );
		}
		// ステージ７
		if( clearStage < 7 )
		{
			_btnStage07.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage08.gameObject.SetActive( false );
		}
		// ステージ６
		if( clearStage < 6 )
		{
			_btnStage06.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage07.gameObject.SetActive( false );
		}
		// ステージ５
		if( clearStage < 5 )
		{
			_btnStage05.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage06.gameObject.SetActive( false );
			_btnEndless02.gameObject.SetActive( false );
		}
		// ステージ４
		if( clearStage < 4 )
		{
			_btnStage04.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage05.gameObject.SetActive( false );
		}
		// ステージ３
		if( clearStage < 3 )
		{
			_btnStage03.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage04.gameObject.SetActive( false );
		}
		// ステージ２
		if( clearStage < 2 )
		{
			_btnStage02.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage03.gameObject.SetActive( false );
		}
		// ステージ１
		if( clearStage < 1 )
		{
			// With clearStage 0 only the stage 1 button stays, without its star, and every endless
			// button is hidden.
			_btnStage01.transform.FindChild( "ClearStar" ).gameObject.SetActive( false );
			_btnStage02.gameObject.SetActive( false );
			_btnEndless01.gameObject.SetActive( false );
		}

		// エンドレスステージ
		int score_Endless01 = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.SCORE_ENDLESS01 );
		// init runs before setScore on each display, and all four displays are filled even when
		// their endless button is hidden.
		_clsScore_Endless01.init();
		_clsScore_Endless01.setScore( score_Endless01 );
		int score_Endless02 = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.SCORE_ENDLESS02 );
		_clsScore_Endless02.init();
		_clsScore_Endless02.setScore( score_Endless02 );
		int score_Endless03 = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.SCORE_ENDLESS03 );
		_clsScore_Endless03.init();
		_clsScore_Endless03.setScore( score_Endless03 );
		int score_Endless04 = CMN_SaveData.getData( CMN_SaveData.SAVE_ID.SCORE_ENDLESS04 );
		_clsScore_Endless04.init();
		_clsScore_Endless04.setScore( score_Endless04 );
	}


	/// <summary>
	/// Returns _flgBtnOn: false while waiting for a choice, true from the press onward. The else-if
	/// chain handles at most one button per frame, in the listed order, and skips checkTouch_Single
	/// on every button after the first hit in that frame.
	/// </summary>
	public bool update()
	{
		// ボタンを押したかどうかチェック
		if( _flgBtnOn == false )
		{
			// ステージボタン
			if( _btnStage01.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )			{ _btnStage01.setButtonOn(); setButtonPush( GM_Global.STAGE.ST01 ); }
			else if( _btnStage02.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage02.setButtonOn(); setButtonPush( GM_Global.STAGE.ST02 ); }
			else if( _btnStage03.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage03.setButtonOn(); setButtonPush( GM_Global.STAGE.ST03 ); }
			else if( _btnStage04.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage04.setButtonOn(); setButtonPush( GM_Global.STAGE.ST04 ); }
			else if( _btnStage05.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage05.setButtonOn(); setButtonPush( GM_Global.STAGE.ST05 ); }
			else if( _btnStage06.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage06.setButtonOn(); setButtonPush( GM_Global.STAGE.ST06 ); }
			else if( _btnStage07.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage07.setButtonOn(); setButtonPush( GM_Global.STAGE.ST07 ); }
			else if( _btnStage08.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage08.setButtonOn(); setButtonPush( GM_Global.STAGE.ST08 ); }
			else if( _btnStage09.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage09.setButtonOn(); setButtonPush( GM_Global.STAGE.ST09 ); }
			else if( _btnStage11.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage11.setButtonOn(); setButtonPush( GM_Global.STAGE.ST11 ); }
			else if( _btnStage12.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage12.setButtonOn(); setButtonPush( GM_Global.STAGE.ST12 ); }
			else if( _btnStage13.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage13.setButtonOn(); setButtonPush( GM_Global.STAGE.ST13 ); }
			else if( _btnStage14.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage14.setButtonOn(); setButtonPush( GM_Global.STAGE.ST14 ); }
			else if( _btnStage15.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage15.setButtonOn(); setButtonPush( GM_Global.STAGE.ST15 ); }
			else if( _btnStage16.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage16.setButtonOn(); setButtonPush( GM_Global.STAGE.ST16 ); }
			else if( _btnStage17.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage17.setButtonOn(); setButtonPush( GM_Global.STAGE.ST17 ); }
			else if( _btnStage18.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage18.setButtonOn(); setButtonPush( GM_Global.STAGE.ST18 ); }
			else if( _btnStage19.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnStage19.setButtonOn(); setButtonPush( GM_Global.STAGE.ST19 ); }

			// エンドレスボタン
			else if( _btnEndless01.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnEndless01.setButtonOn(); setButtonPush( GM_Global.STAGE.ENDLESS01 ); }
			else if( _btnEndless02.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnEndless02.setButtonOn(); setButtonPush( GM_Global.STAGE.ENDLESS02 ); }
			else if( _btnEndless03.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnEndless03.setButtonOn(); setButtonPush( GM_Global.STAGE.ENDLESS03 ); }
			else if( _btnEndless04.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )	{ _btnEndless04.setButtonOn(); setButtonPush( GM_Global.STAGE.ENDLESS04 ); }

			// ワールド切り替え
			else if( _btnWorldChange.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN )
			{
				// The world toggle acts on press and does not set _flgBtnOn, so it can be switched
				// any number of times before a stage is chosen.
				if( _flgWorld == true )
				{
					_btnWorldChange.setButtonOff();
					_objWorldNormal.SetActive( true );
					_objWorldExtra.SetActive( false );
				}
				else
				{
					_btnWorldChange.setButtonOn();
					_objWorldNormal.SetActive( false );
					_objWorldExtra.SetActive( true );
				}
				_flgWorld = !_flgWorld;
				GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.SELECT );
			}
		}
		else
		{
			// ボタンを押したので、一定時間待ってから次に進む
			if( Time.time - _time >= TIME_INTERVAL_BTN )
			{
				// The wait compares against the time stored by setButtonPush: for a press at 10.0
				// s, the load happens on the first update at or after 10.8 s.
				startGame();
			}
		}

		return _flgBtnOn;
	}

	// ボタンが押された際に実行
	private void setButtonPush( GM_Global.STAGE stage )
	{
		// The choice is handed on only through GM_Global; this class keeps no copy of it.
		_clsGlobal.selectStage = stage;

		_time = Time.time;			// 時間を保存
		_flgBtnOn = true;			// ボタンを押したことは確定
		GameObject.Find( "audioSE" ).GetComponent<Menu_AudioSE>().play( Menu_AudioSE.KIND.GAME_START );
	}

	private void startGame()
	{
		// LoadScene looks the scene up by name, so a scene named Game_Load must be in the build
		// settings.
		SceneManager.LoadScene( "Game_Load" );
	}
}
