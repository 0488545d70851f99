/*
 * Maps each BGM kind onto the base class. NO_BGM stops playback. Every other kind passes play two
 * clips, one of them null for all but BOSS_NORMAL, then sets the volume: 1.0 for the warning and
 * the clear jingle, 0.5 for the rest.
 */
using UnityEngine;

public class GM_AudioBGM : CMN_AudioBGM {

	// 音データ

	public AudioClip _clipField00;

	public AudioClip _clipBossWarning;
	public AudioClip _clipBossNormalIn;
	public AudioClip _clipBossNormalLp;
	public AudioClip _clipBossLast;

	public AudioClip _clipJingleClear00;

	public enum KIND{
		NO_BGM,
		FIELD_00,
		
		BOSS_WARNING,
		BOSS_NORMAL,
		BOSS_LAST,
		
		JINGLE_CLEAR_00,
	}

	public void play( KIND kind )
	{
		switch( kind ){
		case KIND.NO_BGM:
			stop();
			break;
			
		case KIND.FIELD_00:
			play( null, _clipField00 );
			setVolume( 0.5f );
			break;
			
		case KIND.BOSS_WARNING:
			play( _clipBossWarning, null );
			setVolume( 1.0f );
			break;

		case KIND.BOSS_NORMAL:
			play( _clipBossNormalIn, _clipBossNormalLp );
			setVolume( 0.5f );
			break;

		case KIND.BOSS_LAST:
			play( null, _clipBossLast );
			setVolume( 0.5f );
			break;

		case KIND.JINGLE_CLEAR_00:
			play( _clipJingleClear00, null );
			setVolume( 1.0f );
			break;
		}
	}
}
