/*
 * Plays menu sound effects through one CMN_AudioPlayer built in Awake; play picks the clip for a
 * KIND, and pause and resume pass straight to that player.
 */
using UnityEngine;

public class Menu_AudioSE : MonoBehaviour
{



	// プレイヤー
	private CMN_AudioPlayer _plCommon;



	// クリップ
	public AudioClip _clipSelect;
	public AudioClip _clipLevelUp;
	public AudioClip _clipGameStart;



	// SEの種類
	public enum KIND
	{
		NONE,				// 無音
		SELECT,				// 項目選択
		LEVEL_UP,			// レベルアップ
		GAME_START,			// ゲーム開始
	}



	// Use this for initialization
	void Awake()
	{
		// Built in Awake, so play can be called from other objects' Start.
		_plCommon = new CMN_AudioPlayer();
		_plCommon.init(this.gameObject, null, false);
	}



	// 再生
	public void play(KIND kind)
	{
		switch(kind)
		{
			// NONE, or any kind without a case, plays nothing.
			case KIND.SELECT:		_plCommon.play(_clipSelect);		break;
			case KIND.LEVEL_UP:		_plCommon.play(_clipLevelUp);		break;
			case KIND.GAME_START:	_plCommon.play(_clipGameStart);		break;
		}
	}



	// 停止
	public void pause()
	{
		_plCommon.pause();
	}
	// 再開
	public void resume()
	{
		_plCommon.resume();
	}
}
