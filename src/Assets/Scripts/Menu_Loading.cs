/*
 * Picks the next scene at startup from two saved values. When the progress flag and the last
 * cleared stage match one of two checkpoints, it advances the flag and loads an ending scene;
 * otherwise it loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;		// シーン切り替え・作成用

public class Menu_Loading : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// 最終クリアステージ取得
		int CLEAR_STAGE = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.CLEAR_STAGE);		// 最終クリアステージ
		int FLAG_PROGRESS = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.FLAG_PROGRESS);	// ステージ進行で起こるイベントのフラグ



		if(FLAG_PROGRESS == 1 && CLEAR_STAGE == 9)		// プロトタイプ版エンディング前
		{
			// The flag is advanced before loading, so the same ending is not chosen again on a
			// later start.
			CMN_SaveData.setData(CMN_SaveData.SAVE_ID.FLAG_PROGRESS, 2);			// 進行状況更新
			SceneManager.LoadSceneAsync("Ending00_Main");
		}
		else if(FLAG_PROGRESS == 2 && CLEAR_STAGE == 19)	// EXトライアル終了エンディング前
		{
			CMN_SaveData.setData(CMN_SaveData.SAVE_ID.FLAG_PROGRESS, 3);			// 進行状況更新
			SceneManager.LoadSceneAsync("Ending01_Main");
		}
		else
		{
			SceneManager.LoadSceneAsync("Menu_Main");
		}
	}
}
