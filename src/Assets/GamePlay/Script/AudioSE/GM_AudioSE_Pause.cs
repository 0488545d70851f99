/*
 * Plays the two pause-screen sounds through one CMN_AudioPlayer made in Awake, so every pause
 * sound goes to that same player; NONE plays nothing.
 */
using UnityEngine;

public class GM_AudioSE_Pause : MonoBehaviour {

	// 音データ
	public AudioClip _clipPause00;
	public AudioClip _clipPause01;

	public enum KIND{
		NONE = 0,
		
		PAUSE_00,
		PAUSE_01,
	}
	
	CMN_AudioPlayer _plCommon;
	
	void Awake()
	{
		_plCommon = new CMN_AudioPlayer();
		_plCommon.init( this.gameObject, null, false);
	}

	public void play( KIND kind )
	{
		switch( kind ){
		case KIND.PAUSE_00:
			_plCommon.play( _clipPause00 );
			break;

		case KIND.PAUSE_01:
			_plCommon.play( _clipPause01 );
			break;
		}
	}

	public void pause()
	{
		_plCommon.pause();
	}
	
	public void resume()
	{
		_plCommon.resume();
	}
}
