// Stand-in for the Unity engine: value types and maths (Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random).
namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public override string ToString() { return "(" + x.ToString( "0.00" ) + ", " + y.ToString( "0.00" ) + ")"; }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public Vector3( float x, float y ) { this.x = x; this.y = y; z = 0; }
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x.ToString( "0.00" ) + ", " + y.ToString( "0.00" ) + ", " + z.ToString( "0.00" ) + ")"; }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;
		internal static Quaternion aboutZ( float deg ) {
			float half = deg * Mathf.Deg2Rad * 0.5f;
			return new Quaternion { z = Mathf.Sin( half ), w = Mathf.Cos( half ) };
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;
		public Color( float r, float g, float b ) { this.r = r; this.g = g; this.b = b; a = 1; }
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs( float f ) { return System.Math.Abs( f ); }
		public static float Atan2( float y, float x ) { return (float)System.Math.Atan2( y, x ); }
		public static float Cos( float f ) { return (float)System.Math.Cos( f ); }
		public static float Sin( float f ) { return (float)System.Math.Sin( f ); }
		public static float Floor( float f ) { return (float)System.Math.Floor( f ); }
		public static float Pow( float f, float p ) { return (float)System.Math.Pow( f, p ); }
		public static float Sqrt( float f ) { return (float)System.Math.Sqrt( f ); }
	}

	// 乱数（決まった種から始まるので、同じ操作は同じ結果になる）
	public static class Random {
		/// <summary>
		/// The generator always starts from seed 0, so every run draws the same numbers, unlike
		/// Unity, which does not start from a fixed seed.
		/// </summary>
		internal static System.Random rng = new System.Random( 0 );
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
		/// which can return max.
		/// </summary>
		public static float Range( float min, float max ) { return min + (float)rng.NextDouble() * ( max - min ); }
		public static int Range( int min, int max ) { return max <= min ? min : rng.Next( min, max ); }
		internal static void seed( int value ) { rng = new System.Random( value ); }
	}
}
