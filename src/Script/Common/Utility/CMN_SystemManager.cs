/*
 * Sets global runtime settings at Awake: no screen sleep, a 60 fps target, normal time scale, and
 * unloading of unused assets followed by garbage collection. On Android it asks for confirmation
 * before quitting when the back key is pressed.
 */
using UnityEngine;

public class CMN_SystemManager : MonoBehaviour {
	AndroidDialog dialog;
	// ---------- 初期化 ----------
	void Awake() {
		//---- 画面スリープしない設定 -----
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// ----- フレームレート設定 -----
		Application.targetFrameRate = 60;

		// ----- 時間関連 -----
		// 通常速度で時間を進める
		Time.timeScale = 1.0f;

		// ----- メモリ関連 -----
		// 不要アセットを削除する
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	void Update () {
		if( Application.platform == RuntimePlatform.Android ) {
			// 一応終了ダイアログを付けておく
			if( Input.GetKeyDown(KeyCode.Escape) ) {
				// Each back press opens a new dialog; YES quits the app and NO drops the
				// reference.
				dialog = AndroidDialog.Create("", "アプリを終了しますか？", "終了", "キャンセル");
				dialog.ActionComplete += onDialogClose;
			}
		}
	}

	private void onDialogClose (AndroidDialogResult result) {
		switch(result) {
			case AndroidDialogResult.YES:
				Application.Quit();   
			break;   
			case AndroidDialogResult.NO:
				dialog = null;     
			break;
		}
	}
}
