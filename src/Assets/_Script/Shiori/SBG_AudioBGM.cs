/*
 * Maps a BGM kind to the base class: NO_BGM stops playback and NORMAL_00 plays the one assigned
 * clip.
 */
using UnityEngine;

public class SBG_AudioBGM : CMN_AudioBGM
{
	public enum KIND
	{
		NO_BGM,
		NORMAL_00,		// 通常_00
	}

	public AudioClip _clipNormal00;		// BGM_Normal00

	// 指定したBGMを再生する
	public void play( KIND kind )
	{
		switch( kind )
		{
		case KIND.NO_BGM:
			stop();
			break;

		case KIND.NORMAL_00:
			play( null, _clipNormal00 );
			break;
		}
	}
}
