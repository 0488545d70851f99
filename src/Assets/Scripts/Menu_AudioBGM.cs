/*
 * Maps a BGM kind to playback: NO_BGM stops the music, and MENU_00 plays its clip at half volume.
 */
using UnityEngine;

public class Menu_AudioBGM : CMN_AudioBGM
{
	// クリップ
	public AudioClip _clipMenu00;



	public enum KIND
	{
		NO_BGM,
		MENU_00,
	}



	public void play(KIND kind)
	{
		switch(kind)
		{
			case KIND.NO_BGM:	stop();							break;		// BGMなし
 			case KIND.MENU_00:	play(null, _clipMenu00);	setVolume(0.5f);	break;
		}
	}
}
