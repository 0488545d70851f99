/*
 * Each frame, a single touch beginning on _btnScreen loads Tutorial_Load while saved FLAG_PROGRESS
 * is 0, and Menu_Load for any other value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Title_SceneManager : MonoBehaviour {

	public CMN_Touch _btnScreen;

	void Update ()
	{
		// 画面タッチで、チュートリアルが終わっていなければチュートリアルへ、終わっていればメニューへ

		if( _btnScreen.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN ){
			if( CMN_SaveData.getData(CMN_SaveData.SAVE_ID.FLAG_PROGRESS) == 0 ){
				SceneManager.LoadScene("Tutorial_Load");
			}
			else {
				SceneManager.LoadScene("Menu_Load");
			}
		}
	}
}
