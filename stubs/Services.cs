// Stand-in for Unity's services: Analytics (prints each event), Advertisements (a stand-in ad
// that plays for some frames and then answers), and the SocialPlatforms namespace, which the
// game names but does not call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics {
		/// <summary>
		/// The event is only printed and always reports Ok; nothing is sent anywhere, unlike Unity,
		/// which sends it to its analytics service.
		/// </summary>
		public static AnalyticsResult CustomEvent( string customEventName, IDictionary<string, object> eventData ) {
			Engine.print( "[analytics] " + customEventName + " " + string.Join( ", ", eventData.Select( kv => kv.Key + "=" + kv.Value ) ) );
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public const int AD_FRAMES = 180;
		// テストが選ぶ答え: 広告の結果と、広告が用意できるか
		public static ShowResult answer = ShowResult.Finished;
		public static bool available = true;
		static bool _initialized;

		/// <summary>
		/// This is true on every platform, unlike Unity, which reports false where ads are not
		/// supported.
		/// </summary>
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get { return _initialized; } }

		public static void Initialize( string appId, bool testMode ) { _initialized = true; }

		public static bool IsReady() { return _initialized && available; }

		public static void Show( string placementId, ShowOptions options ) {
			Engine.print( "[ad] playing" );
			ShowResult result = answer;
			Engine.schedule( AD_FRAMES, () => {
				Engine.print( "[ad] " + result );
				options?.resultCallback?.Invoke( result );
			} );
		}

		public static void reset() {
			answer = ShowResult.Finished;
			available = true;
			_initialized = false;
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	// 名前空間だけが使われている
	internal static class Unused { }
}
