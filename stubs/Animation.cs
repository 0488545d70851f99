// Stand-in for the Unity engine: Animator and audio (AudioClip, AudioSource).
// Animation clips are data that the host composes: a clip starts on a trigger, a bool or on
// enable, lasts a length scaled by speed, and at given times sets a named field of a component
// on its object or a child.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// In this stub an Animator plays lists of timed field assignments built in code, unlike
	/// Unity's, which plays states from an animator controller.
	/// </summary>
	public class Animator : Behaviour {
		public class Key {
			public float time;
			public string path = "";		// 子の名前（"" は自分）
			public string component;		// コンポーネントの型名
			public string field;
			public object value;
		}

		public class Clip {
			public string name;
			public string trigger;			// SetTrigger で始まる
			public string boolName;			// SetBool で始まる
			public bool boolValue = true;
			public bool onEnable;			// 有効になった時に始まる
			public float length;
			public bool loop;
			public List<Key> keys = new List<Key>();
		}

		public float speed = 1f;
		public List<Clip> clips = new List<Clip>();
		Clip _current;
		List<Key> _keys;			// 再生中のクリップのキー（時間順）
		float _time;
		int _nextKey;

		public void SetTrigger( string name ) { play( clips.FirstOrDefault( c => c.trigger == name ) ); }

		public void SetBool( string name, bool value ) { play( clips.FirstOrDefault( c => c.boolName == name && c.boolValue == value ) ); }

		internal override void onEnable() { play( clips.FirstOrDefault( c => c.onEnable ) ); }

		void play( Clip clip ) {
			if( clip == null ) { return; }
			_current = clip;
			_keys = clip.keys.OrderBy( k => k.time ).ToList();
			_time = 0;
			_nextKey = 0;
		}

		internal void advance() {
			if( _current == null || !enabled ) { return; }
			_time += Time.deltaTime * speed;
			while( _nextKey < _keys.Count && _keys[_nextKey].time <= _time ) {
				apply( _keys[_nextKey++] );
			}
			if( _time >= _current.length ) {
				if( _current.loop && _current.length > 0 ) {
					_time -= _current.length;
					_nextKey = 0;
				}
				else {
					_current = null;
				}
			}
		}

		void apply( Key key ) {
			Transform t = transform;
			foreach( string part in key.path.Split( '/' ).Where( p => p != "" ) ) {
				t = t?.FindChild( part );
			}
			Component target = t?.gameObject.components.FirstOrDefault( c => c.GetType().Name == key.component );
			if( target == null ) { return; }
			for( System.Type type = target.GetType(); type != null; type = type.BaseType ) {
				FieldInfo f = type.GetField( key.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( f != null ) {
					f.SetValue( target, key.value );
					return;
				}
			}
		}
	}

	// 音の代わり（名前と長さだけ）
	public class AudioClip : Object {
		public string name;
		readonly float _length;
		/// <summary>
		/// This stub has a public constructor taking a name and length, whereas Unity's AudioClip
		/// has no public constructor and comes from AudioClip.Create or an asset.
		/// </summary>
		public AudioClip( string name, float length ) {
			this.name = name;
			_length = length;
		}
		public float length { get { return _length; } }
		public override string ToString() { return name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		bool _playing;
		bool _paused;
		float _time;
		float _delay = -1;

		public bool isPlaying { get { return _playing; } }
		public float time { get { return _time; } }

		public void Play() {
			if( !_paused ) { _time = 0; }
			_paused = false;
			_delay = -1;
			_playing = clip != null;
		}

		public void PlayDelayed( float delay ) {
			_paused = false;
			_time = 0;
			_delay = delay;
		}

		public void Stop() {
			_playing = false;
			_paused = false;
			_time = 0;
			_delay = -1;
		}

		public void Pause() {
			if( _playing ) {
				_playing = false;
				_paused = true;
			}
		}

		// 音は timeScale に関係なく進む
		internal void advance() {
			float dt = Time.unscaledDeltaTime;
			if( _delay >= 0 ) {
				_delay -= dt;
				if( _delay < 0 ) { Play(); }
				return;
			}
			if( !_playing ) { return; }
			_time += dt;
			if( _time >= clip.length ) {
				if( loop && clip.length > 0 ) { _time -= clip.length; }
				else { Stop(); }
			}
		}
	}
}
