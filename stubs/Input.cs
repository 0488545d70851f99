// Stand-in for the Unity engine: Input (this frame's touches and keys, set by the host), Screen and Camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input {
		static readonly List<Touch> _touches = new List<Touch>();
		static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		public static int touchCount { get { return _touches.Count; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static Touch GetTouch( int index ) { return _touches[index]; }
		public static bool GetKeyDown( KeyCode key ) { return _keys.Contains( key ); }

		// ホストが次のフレームの入力を置く
		public static void addTouch( float x, float y, TouchPhase phase, int fingerId = 0 ) {
			_touches.Add( new Touch { position = new Vector2( x, y ), phase = phase, fingerId = fingerId } );
		}
		public static void pressKey( KeyCode key ) { _keys.Add( key ); }

		internal static void endFrame() { clear(); }
		internal static void clear() {
			_touches.Clear();
			_keys.Clear();
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 720 by 1184 unless set, where Unity reports the device's screen size.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1184;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	// 正射影カメラ（z 軸の負の側から見る）
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect( 0, 0, 1, 1 );

		public static Camera main {
			get {
				// Unity's Camera.main takes the first enabled camera tagged MainCamera; this stub
				// checks only that the object is active, not that the component is enabled.
				return Engine.sceneObjects().Where( go => go.tag == "MainCamera" && go.activeInHierarchy )
					.Select( go => go.GetComponent<Camera>() ).FirstOrDefault( c => c != null );
			}
		}

		float aspect { get { return ( rect.width * Screen.width ) / ( rect.height * Screen.height ); } }

		public Vector3 ScreenToWorldPoint( Vector3 p ) {
			float nx = ( p.x - rect.x * Screen.width ) / ( rect.width * Screen.width ) * 2f - 1f;
			float ny = ( p.y - rect.y * Screen.height ) / ( rect.height * Screen.height ) * 2f - 1f;
			Vector3 c = transform.position;
			return new Vector3( c.x + nx * orthographicSize * aspect, c.y + ny * orthographicSize, c.z + p.z );
		}

		// ホスト用: 世界座標 → 画面のピクセル
		public Vector2 worldToScreen( Vector3 w ) {
			Vector3 c = transform.position;
			float nx = ( w.x - c.x ) / ( orthographicSize * aspect );
			float ny = ( w.y - c.y ) / orthographicSize;
			return new Vector2( rect.x * Screen.width + ( nx + 1f ) * 0.5f * rect.width * Screen.width, rect.y * Screen.height + ( ny + 1f ) * 0.5f * rect.height * Screen.height );
		}
	}
}
