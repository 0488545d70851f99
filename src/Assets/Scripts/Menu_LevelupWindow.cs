/*
 * Shows a confirmation window for buying one level of a stat. init displays a caption sprite, the
 * cost and the before and after level text. update polls OK and Cancel each frame, hides the
 * window and returns the button that was released. The level and money passed to init stay
 * readable through the accessors after the window closes.
 */
using UnityEngine;

public class Menu_LevelupWindow : MonoBehaviour
{
	// 文字
	public SpriteRenderer _srText;			// 文字スプライト



	// ボタン
	public CMN_Button _btnOK;				// OKボタン
	public CMN_Button _btnCancel;			// キャンセルボタン



	// レベル表記へのアクセス
	public Menu_Text_Level _clsTextLevel10_Before;			// 待機画面用・アップ前
	public Menu_Text_Level _clsTextLevel10_After;			// 待機画面用・アップ後
	public Menu_Text_Level _clsTextLevel03_Before;			// キャラチェンジ速度・アップ前
	public Menu_Text_Level _clsTextLevel03_After;			// キャラチェンジ速度・アップ後
	public GM_Score _clsScore_Money;						// マネー加算用



	// ボタンの種類
	public enum BUTTON
	{
		NONE,		// なし
		OK,			// OKボタン
		CANCEL,		// キャンセルボタン
	}



	// レベル最大値定数
	public enum MAX_LEVEL
	{
		LEVEL_10,
		LEVEL_3,
	}



	// 変数
	private int _level;				// レベルアップするステータスのレベル
	private int _money;				// 必須マネー



	// アクセサ
	public int level { get{ return _level; } }
	public int money { get{ return _money; } }



	// Use this for initialization
	void Awake()
	{
	}



	// 初期化
	public void init(Sprite spriteText, MAX_LEVEL levelMax, int level, int money)
	{
		this.gameObject.SetActive(true);

		_level = level;					// レベルアップするステータスのレベル
		_money = money;					// 必須マネー



		// 各スプライト
		_srText.sprite = spriteText;



		// ボタンのオフ
		_btnOK.setButtonOff();
		_btnCancel.setButtonOff();



		// マネー表示
		_clsScore_Money.init();							// スコアスクリプト
		// The score display is reinitialised on each open, so every digit is redrawn for the new
		// cost.
		_clsScore_Money.setScore(money);



		// LEVEL_3 uses the three-level text pair and any other value uses the ten-level pair; for
		// example, level 2 shows 2 and then 3.
		if(levelMax == MAX_LEVEL.LEVEL_3)		// キャラ交換速度
		{
			_clsTextLevel10_Before.gameObject.SetActive(false);
			_clsTextLevel10_After.gameObject.SetActive(false);
			_clsTextLevel03_Before.gameObject.SetActive(true);
			_clsTextLevel03_After.gameObject.SetActive(true);

			_clsTextLevel03_Before.setLevel(level);
			// setLevel uses its argument as a sprite index, so level+1 must be a valid index in
			// that text's sprite array.
			_clsTextLevel03_After.setLevel(level+1);
		}
		else									// 待機画面と同じ
		{
			_clsTextLevel03_Before.gameObject.SetActive(false);
			_clsTextLevel03_After.gameObject.SetActive(false);
			_clsTextLevel10_Before.gameObject.SetActive(true);
			_clsTextLevel10_After.gameObject.SetActive(true);

			_clsTextLevel10_Before.setLevel(level);
			_clsTextLevel10_After.setLevel(level+1);
		}



		// SE再生
		GameObject.Find("audioSE").GetComponent<Menu_AudioSE>().play(Menu_AudioSE.KIND.SELECT);
	}



	// 更新
	public BUTTON update()
	{
		// ボタン
		CMN_Touch.TOUCH_STATE touchBtnOK = _btnOK.checkTouch_Single();

		// BEGAN only shows the pressed look; the choice is reported on END, when the finger is
		// released.
		if(touchBtnOK == CMN_Touch.TOUCH_STATE.BEGAN)
		{
			_btnOK.setButtonOn();
		}
		else if(touchBtnOK == CMN_Touch.TOUCH_STATE.END)
		{
			this.gameObject.SetActive(false);
			return BUTTON.OK;
		}



		// Cancel is polled only when OK has not returned this frame.
		CMN_Touch.TOUCH_STATE touchBtnCancel = _btnCancel.checkTouch_Single();

		if(touchBtnCancel == CMN_Touch.TOUCH_STATE.BEGAN)
		{
			_btnCancel.setButtonOn();
		}
		else if(touchBtnCancel == CMN_Touch.TOUCH_STATE.END)
		{
			this.gameObject.SetActive(false);
			return BUTTON.CANCEL;
		}



		// 何も押されていない場合
		return BUTTON.NONE;
	}
}
