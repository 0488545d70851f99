/*
 * Runs the main menu as three tabs. Awake opens the quest window, initialises all three windows,
 * turns off 2D gravity, starts the menu BGM and initialises ads. Each frame a touch on another tab
 * swaps the visible window and plays the select sound, and then only the current window's update
 * runs.
 */
using UnityEngine;

public class Menu_SceneManager : MonoBehaviour
{
	// オブジェクト
	public CMN_Touch _btnMainTab_Quest;			// クエストタブボタン
	public CMN_Touch _btnMainTab_Custom;		// カスタムタブボタン
	public CMN_Touch _btnMainTab_Etc;			// その他タブボタン

	public GameObject _objWindow_Quest;			// クエストウィンドウ
	public GameObject _objWindow_Custom;		// カスタムウィンドウ
	public GameObject _objWindow_Etc;			// その他ウィンドウ

	public Menu_AudioBGM _clsAudioBGM;			// BGM
	public Menu_AudioSE _clsAudioSE;			// SE



	// メニューの種類
	public enum MENU
	{
		QUEST,
		CUSTOM,
		ETC,
	}

	/// <summary>
	/// Set only from the quest window's update; while true, tab switching is blocked.
	/// </summary>
	private bool _flgBtnOn;
	/// <summary>
	/// Starts at QUEST, the first enum value, which matches the window Awake shows.
	/// </summary>
	private MENU _menu;							// 遷移先のメニュー



	// Use this for initialization
	void Awake()
	{
		// ウィンドウ表示
		_objWindow_Quest.SetActive(true);
		_objWindow_Custom.SetActive(false);
		_objWindow_Etc.SetActive(false);


		// 各ウィンドウの初期化
		_objWindow_Quest.GetComponent<Menu_WindowQuest>().init();
		_objWindow_Custom.GetComponent<Menu_WindowCustom>().init();
		_objWindow_Etc.GetComponent<Menu_WindowEtc>().init();


		// 重力オフ
		Physics2D.gravity = new Vector2(0.0f, 0.0f);


		// BGM再生
		_clsAudioBGM.play(Menu_AudioBGM.KIND.MENU_00);


		// 広告初期化
		Ad_UnityAds.init();
	}



	// Update is called once per frame
	void Update()
	{
		// メインタブ
		if(!_flgBtnOn)
		{
			// クエストタブ
			if(_btnMainTab_Quest.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN && _menu != MENU.QUEST)
			{
				// A touch on the tab that is already open is ignored, so tapping it again neither
				// plays the sound nor reloads the window.
				_menu = MENU.QUEST;

				_objWindow_Quest.SetActive(true);
				_objWindow_Custom.SetActive(false);
				_objWindow_Etc.SetActive(false);


				GameObject.Find("audioSE").GetComponent<Menu_AudioSE>().play(Menu_AudioSE.KIND.SELECT);
			}
			// カスタムタブ
			else if(_btnMainTab_Custom.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN && _menu != MENU.CUSTOM)
			{
				_menu = MENU.CUSTOM;

				_objWindow_Quest.SetActive(false);
				_objWindow_Custom.SetActive(true);
				_objWindow_Etc.SetActive(false);


				// データのリロード
				_objWindow_Custom.GetComponent<Menu_WindowCustom>().init();


				GameObject.Find("audioSE").GetComponent<Menu_AudioSE>().play(Menu_AudioSE.KIND.SELECT);
			}
			// その他タブ
			else if(_btnMainTab_Etc.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN && _menu != MENU.ETC)
			{
				_menu = MENU.ETC;

				_objWindow_Quest.SetActive(false);
				_objWindow_Custom.SetActive(false);
				_objWindow_Etc.SetActive(true);


				// データのリロード
				_objWindow_Etc.GetComponent<Menu_WindowEtc>().init();


				GameObject.Find("audioSE").GetComponent<Menu_AudioSE>().play(Menu_AudioSE.KIND.SELECT);
			}
		}



		// ウィンドウ
		switch(_menu)
		{
			// Only the quest window's result is kept. Tabs can switch only while _flgBtnOn is
			// false, so it stays false while the other two windows are open.
			case MENU.QUEST:	_flgBtnOn = _objWindow_Quest.GetComponent<Menu_WindowQuest>().update();		break;
			case MENU.CUSTOM:	_objWindow_Custom.GetComponent<Menu_WindowCustom>().update();				break;
			case MENU.ETC:		_objWindow_Etc.GetComponent<Menu_WindowEtc>().update();						break;
		}
	}
}
