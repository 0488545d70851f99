// Stand-in for the Unity engine's player loop: the running scene, lifecycle messages
// (Awake, Start, Update), one frame at a time, destroys and scene loads. The host and the
// tests drive it through Engine; the game never calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float FRAME = 1f / 60f;

		// シーン名 → それを組み立てるホストの関数
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string sceneName { get; private set; }
		public static int frameCount { get; private set; }
		public static bool quit { get; internal set; }
		// 出力（シーンの読み込み、解析イベント、ダイアログ、広告、ログ）
		public static Action<string> print = Console.WriteLine;
		// スクリプトで起きた例外（Unity と同じく記録して先へ進む）
		public static readonly List<Exception> errors = new List<Exception>();

		internal static bool building;
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
		static string pendingScene;

		internal static void register( GameObject go ) { objects.Add( go ); }

		// シーンにある（プレハブでない、破棄されていない）オブジェクト
		public static IEnumerable<GameObject> sceneObjects() {
			return objects.Where( go => !go._destroyed && !go.isPrefab );
		}

		// シーン外のプレハブを作る
		public static GameObject prefab( string name ) {
			GameObject go = new GameObject( name );
			go._prefab = true;
			return go;
		}

		// 後のフレームで呼ぶ（ストアやダイアログの応答）
		public static void schedule( int frames, Action action ) { later.Add( ( frameCount + frames, action ) ); }

		// すべてを初期状態に戻す（テスト用）
		public static void reset() {
			foreach( GameObject go in objects ) { markDestroyed( go ); }
			objects.Clear();
			destroyQueue.Clear();
			later.Clear();
			pendingScene = null;
			sceneName = null;
			frameCount = 0;
			quit = false;
			errors.Clear();
			Time.reset();
			Input.clear();
			Physics2D.reset();
			Random.seed( 0 );
		}

		// シーンを読み込む（フレームの終わりに）
		internal static void requestScene( string name ) { pendingScene = name; }

		public static void loadScene( string name ) {
			if( !scenes.TryGetValue( name, out Action build ) ) { throw new ArgumentException( "no scene " + name ); }
			foreach( GameObject go in objects.ToList() ) {
				if( !go._destroyed && !go.isPrefab && !go.transform.root.gameObject._kept ) { markDestroyed( go ); }
			}
			objects.RemoveAll( go => go._destroyed );
			Physics2D.clearContacts();
			sceneName = name;
			print( "[scene] " + name );
			building = true;
			try { build(); }
			finally { building = false; }
			foreach( GameObject go in sceneObjects().Where( g => g.transform.parent == null ).ToList() ) {
				if( go.activeInHierarchy ) { activated( go ); }
			}
		}

		// 1フレーム進める
		public static void step() {
			frameCount++;
			Time.advance();
			foreach( var item in later.Where( l => l.frame <= frameCount ).ToList() ) {
				later.Remove( item );
				run( item.action );
			}
			foreach( MonoBehaviour mb in liveBehaviours() ) {
				if( !mb._started && mb._awakened && mb.enabled && mb.gameObject.activeInHierarchy && !mb._destroyed ) {
					mb._started = true;
					send( mb, "Start" );
				}
			}
			Physics2D.step();
			foreach( MonoBehaviour mb in liveBehaviours() ) {
				if( mb._started && mb.enabled && mb.gameObject.activeInHierarchy && !mb._destroyed ) {
					send( mb, "Update" );
				}
			}
			foreach( Animator a in live<Animator>() ) { a.advance(); }
			foreach( AudioSource a in live<AudioSource>() ) { a.advance(); }
			flushDestroys();
			Input.endFrame();
			if( pendingScene != null ) {
				string name = pendingScene;
				pendingScene = null;
				loadScene( name );
			}
		}

		static List<MonoBehaviour> liveBehaviours() { return live<MonoBehaviour>().ToList(); }

		internal static IEnumerable<T> live<T>() where T : Component {
			return sceneObjects().Where( go => go.activeInHierarchy ).SelectMany( go => go.components.OfType<T>() ).ToList();
		}

		static void flushDestroys() {
			while( destroyQueue.Count > 0 ) {
				List<Object> list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach( Object o in list ) {
					if( o is GameObject go ) {
						go.transform.attach( null );
						markDestroyed( go );
					}
					else if( o is Component c ) {
						c._destroyed = true;
						c.gameObject._components.Remove( c );
					}
				}
			}
			objects.RemoveAll( go => go._destroyed );
		}

		static void markDestroyed( GameObject go ) {
			go._destroyed = true;
			foreach( Component c in go._components ) { c._destroyed = true; }
			foreach( Transform child in go.transform.children ) { markDestroyed( child.gameObject ); }
		}

		// 非アクティブからアクティブになった（または生成された）オブジェクト
		internal static void activated( GameObject go ) {
			if( building || go.isPrefab || !go.activeInHierarchy ) { return; }
			foreach( Component c in go.components.ToList() ) {
				awake( c );
				if( c is Animator anim ) { anim.onEnable(); }
			}
			foreach( Transform child in go.transform.children.ToList() ) { activated( child.gameObject ); }
		}

		internal static void awake( Component c ) {
			if( c is MonoBehaviour mb && !mb._awakened ) {
				mb._awakened = true;
				send( mb, "Awake" );
			}
		}

		// メッセージ（private も含め名前で探す）
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void send( Component target, string message, params object[] args ) {
			Type type = target.GetType();
			if( !methods.TryGetValue( ( type, message ), out MethodInfo m ) ) {
				m = null;
				for( Type t = type; t != null && m == null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
					m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
						.FirstOrDefault( mi => mi.Name == message && mi.GetParameters().Length == args.Length );
				}
				methods[( type, message )] = m;
			}
			if( m != null ) { run( () => m.Invoke( target, args ) ); }
		}

		static void run( Action action ) {
			try { action(); }
			catch( Exception e ) {
				Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
				errors.Add( inner );
				print( "[error] " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split( '\n' ).FirstOrDefault()?.Trim() );
			}
		}
	}

	public static class Time {
		static float _time;
		static float _deltaTime;
		public static float timeScale = 1f;
		public static float time { get { return _time; } }
		public static float deltaTime { get { return _deltaTime; } }
		// 実時間（timeScale の影響を受けない、音声用）
		internal static float unscaledDeltaTime { get { return Engine.FRAME; } }

		internal static void advance() {
			// deltaTime is always a sixtieth of a second times timeScale here, whereas Unity
			// measures the actual frame time.
			_deltaTime = Engine.FRAME * timeScale;
			_time += _deltaTime;
		}

		internal static void reset() {
			_time = 0;
			_deltaTime = 0;
			timeScale = 1f;
		}
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public static class Application {
		/// <summary>
		/// This stub never reads the value, since frames advance only when step is called; Unity
		/// uses it to cap the frame rate.
		/// </summary>
		public static int targetFrameRate = -1;
		/// <summary>
		/// Always Android in this stub, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This only prints and sets Engine.quit, whereas Unity shuts the player down.
		/// </summary>
		public static void Quit() {
			Engine.print( "[quit]" );
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log( object message ) { Engine.print( "[log] " + message ); }
	}

	public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene( string sceneName ) { Engine.requestScene( sceneName ); }

		/// <summary>
		/// Returns an empty AsyncOperation with no isDone or progress, unlike Unity's, which
		/// reports the load's progress.
		/// </summary>
		public static AsyncOperation LoadSceneAsync( string sceneName ) {
			Engine.requestScene( sceneName );
			return new AsyncOperation();
		}
	}
}
