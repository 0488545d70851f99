/*
 * Wraps one AudioSource that init adds to a given GameObject, so init must run before any other
 * method. The wrapper tracks whether it paused the source itself, so resume only restarts sound
 * that it paused.
 */
using UnityEngine;

public class CMN_AudioPlayer {
	private AudioSource	_audio;
	private bool		_flgPause;
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// 初期化
	public void init( GameObject obj, AudioClip clip, bool loop ) {
		_audio = obj.AddComponent<AudioSource>();
		_audio.clip = clip;
		_audio.loop = loop;
		_audio.playOnAwake = false;
		_flgPause = false;
	}
	
	// ----- 再生系 -----
	// Play
	public void play() {
		// Stopping first makes play restart the clip from the beginning even if it is already
		// playing.
		_audio.Stop();
		_audio.Play();
	}
	
	public void play( AudioClip clip ) {
		_audio.Stop();
		_audio.clip = clip;
		_audio.Play();
	}
	
	public void playDelayed( float delay ) {
		// いったん止める
		_audio.Stop();
		_audio.PlayDelayed( delay );
	}
	
	public void playDelayed( AudioClip clip, float delay ) {
		// いったん止める
		_audio.Stop();
		_audio.clip = clip;
		_audio.PlayDelayed( delay );
	}
		
	// Stop
	public void stop() {
		_audio.Stop();
	}
	
	// 一時停止
	public bool pause() {
		// 再生中であれば
		if( _audio.isPlaying == true ) {
			_audio.Pause();
			_flgPause = true;
		}
		else {
			_flgPause = false;
		}
		
		// True only when the source was playing and is now paused; CMN_AudioBGM uses this to
		// decide what to resume.
		return _flgPause;
	}
	
	// 再開
	public void resume() {
		// 一時停止中であれば再開
		if( _flgPause == true ) {
			_audio.Play();
			_flgPause = false;
		}
	}
	
	// 情報取得系
	public float getLength() {
		return _audio.clip.length;
	}
	
	public float getTime() {
		return _audio.time;
	}
	
	// ----- 音量調整 -----
	// 音量設定
	public void setVolume( float volume ) {
		_audio.volume = volume;
	}
}
