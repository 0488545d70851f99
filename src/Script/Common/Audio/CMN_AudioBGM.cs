/*
 * Plays background music as an optional intro clip followed by a looping clip, using two
 * AudioSources on the same GameObject. The intro source plays once, and the loop source is
 * scheduled to start when the intro ends. pause records which sources were running and how much
 * intro remained. resume then uses that to reschedule the loop after the rest of the intro.
 */
using UnityEngine;

public class CMN_AudioBGM : MonoBehaviour {
	private CMN_AudioPlayer _playerIn;
	private CMN_AudioPlayer _playerLoop;
	
	private bool _flgIntro;
	private bool _flgLoop;
	private float _delay;
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	void Awake() {
		_flgIntro = false;
		_flgLoop = false;
		_playerIn = new CMN_AudioPlayer();
		_playerIn.init( gameObject, null, false );
		_playerLoop = new CMN_AudioPlayer();
		_playerLoop.init( gameObject, null, true );
	}
	
	// ----- 再生系 -----
	// Play
	public void play( AudioClip clipIn, AudioClip clipLoop ) {
		// イントロを再生し、そのあとループ再生を開始
		if( clipIn != null ) {
			_playerIn.play( clipIn );
			// 次に再生するクリップがあれば、再生する
			if( clipLoop != null ) {
				// The loop is scheduled clipIn.length seconds ahead, so a 4.5 s intro makes the
				// loop start 4.5 s later.
				_playerLoop.playDelayed( clipLoop, clipIn.length );
			}
			else {
				_playerLoop.stop();
			}
		}
		// イントロがない場合は、いきなりループ再生を開始
		else {
			_playerIn.stop();
			if( clipLoop != null ) {
				_playerLoop.play( clipLoop );
			}
			else {
				_playerLoop.stop();
			}
		}
	}
	
	public void stop() {
		_playerIn.stop();
		_playerLoop.stop();
	}
	
	public void pause() {
		// イントロ
		if( _playerIn.pause() ) {
			// Remaining intro time: a 4.5 s intro paused at 3.0 s gives a 1.5 s delay, which
			// resume passes to the loop.
			_delay = _playerIn.getLength() - _playerIn.getTime();
			_flgIntro = true;
		}
		else {
			_flgIntro = false;
		}
		// ループ
		if( _playerLoop.pause() ) {
			_flgLoop = true;
		}
		else {
			_flgLoop = false;
		}
	}
	
	public void resume() {
		// イントロ
		if( _flgIntro ) {
			_playerIn.resume();
		}
		// ループ
		if( _flgLoop ) {
			// イントロ再生中は、全部終わってから再生開始
			if( _flgIntro ) {
				// The loop restarts from its beginning after the delay instead of resuming
				// mid-clip.
				_playerLoop.playDelayed( _delay );
			}
			// イントロ再生中でなければ、次のループ再生状態で再開
			else {
				_playerLoop.resume();
			}
		}
	}
	
	
	
	// ----- 音量調整 -----
	// 音量設定
	public void setVolume( float volume ) {
		_playerIn.setVolume( volume );
		_playerLoop.setVolume( volume );
	}
}
