/*
 * Shows the result window at the end of a run. init activates it, randomly decides whether the ad
 * button appears, fills the score, kill, money and high-score displays, and returns whether the ad
 * is offered. update then polls the End and ad buttons each frame and reports a release as a
 * BUTTON value.
 */
using UnityEngine;

public class GM_ResultWindow : MonoBehaviour
{



	// ボタンスクリプト
	public CMN_Button _btnEnd;			// 終了
	public CMN_Button _btnPlayCM;		// 広告視聴

	// オブジェクト
	public GameObject _objHighScore;
	public GameObject _objDoll;

	// スコアスクリプト
	public GM_Score _clsScore;			// スコア
	public GM_Score _clsHighScore;		// ハイスコア
	public GM_Score _clsKill;			// キル数
	public GM_Score _clsMoney;			// 獲得マネー



	// ボタンの種類
	public enum BUTTON
	{
		NONE,		// なし
		END,		// 終了
		PLAY_CM,	// 広告視聴
	}



	// Use this for initialization
	void Awake()
	{
	}



	// 初期化
	public bool init(int score, int highScore, int kill, int money, int doll_ratio, float probabilityAd)
	{
		this.gameObject.SetActive(true);

		bool flgPlayCM = false;


		// ボタンのオフ
		_btnEnd.setButtonOff();


		// 広告視聴ボタン
		float random = Random.Range(0.0f, 1.0f);
		// The ad is offered when probabilityAd exceeds the roll, so 0.3 offers it about 30% of the
		// time, 0 never offers it and values above 1 always do.
		if(probabilityAd > random)		// 広告視聴ができる場合
		{
			_btnPlayCM.setButtonOff();
			flgPlayCM = true;
		}
		else							// 広告視聴ができない場合
		{
			_btnPlayCM.gameObject.SetActive(false);
		}


		// ドールの有無
		int doll = 1;
		int item_doll = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.ITEM_DOLL);

		// Only a saved value of 1 counts as owning the doll; the shown money is then multiplied by
		// doll_ratio (120 × 2 = 240), and otherwise by 1.
		if(item_doll == 1)
		{
			doll = doll_ratio;
			_objDoll.SetActive(true);
		}
		else
		{
			_objDoll.SetActive(false);
		}



		// スコアスクリプトの初期化
		_clsScore.init();
		_clsHighScore.init();
		_clsKill.init();
		_clsMoney.init();


		// スコア表示
		_clsScore.setScore(score);
		_clsKill.setScore(kill);
		_clsMoney.setScore(money * doll);


		// ハイスコア表示
		if(score > highScore)	// スコアがハイスコアを上回った場合
		{
			_objHighScore.SetActive(true);
			_clsHighScore.gameObject.SetActive(false);
		}
		else
		{
			_objHighScore.SetActive(false);
			_clsHighScore.gameObject.SetActive(true);

			_clsHighScore.setScore(highScore);
		}



		// 広告の視聴可能状態を戻す
		return flgPlayCM;
	}



	// 更新
	public BUTTON update()
	{
		CMN_Touch.TOUCH_STATE touchBtnEnd = _btnEnd.checkTouch_Single();

		// End is checked first, and its release returns before the ad button is polled that frame;
		// BEGAN only shows the pressed look.
		if(touchBtnEnd == CMN_Touch.TOUCH_STATE.BEGAN)
		{
			_btnEnd.setButtonOn();
		}
		else if(touchBtnEnd == CMN_Touch.TOUCH_STATE.END)
		{
			return BUTTON.END;
		}



		CMN_Touch.TOUCH_STATE touchBtnPlayCM = _btnPlayCM.checkTouch_Single();

		if(touchBtnPlayCM == CMN_Touch.TOUCH_STATE.BEGAN)
		{
			_btnPlayCM.setButtonOn();
		}
		else if(touchBtnPlayCM == CMN_Touch.TOUCH_STATE.END)
		{
			_btnPlayCM.setButtonOff();
			return BUTTON.PLAY_CM;
		}



		// 何も押されていない場合
		return BUTTON.NONE;
	}
}
