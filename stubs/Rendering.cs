// Stand-in for the Unity engine: what draws (Sprite, Renderer, SpriteRenderer, Material, GUIText) and
// the assets the host names (Sprite and AudioClip are blank placeholders), Resources, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// 絵の代わり（名前だけ）
	public class Sprite : Object {
		public string name;
		public Sprite( string name ) { this.name = name; }
		public override string ToString() { return name; }
	}

	public class Material {
		public Color color = new Color( 1, 1, 1, 1 );
		internal Renderer owner;
	}

	public class Renderer : Behaviour {
		Material _material = new Material();
		// Unity と同じく、各 Renderer が自分の Material の複製を持つ
		public Material material {
			get {
				if( _material.owner != this ) { _material = new Material { color = _material.color, owner = this }; }
				return _material;
			}
			set { _material = value; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color( 1, 1, 1, 1 );
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize = 20;
	}

	public static class Resources {
		static readonly Dictionary<string, List<Object>> folders = new Dictionary<string, List<Object>>();

		// ホストが Resources のフォルダーに置く物
		public static void register( string path, params Object[] assets ) {
			if( !folders.TryGetValue( path, out var list ) ) { folders[path] = list = new List<Object>(); }
			list.AddRange( assets );
		}

		public static T[] LoadAll<T>( string path ) where T : Object {
			return folders.TryGetValue( path, out var list ) ? list.OfType<T>().ToArray() : new T[0];
		}

		/// <summary>
		/// Nothing is unloaded here, unlike Unity, which frees assets that are no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	// 保存は環境変数 PLAYERPREFS_FILE のテキストファイル（なければ作業フォルダーの playerprefs.txt）
	public static class PlayerPrefs {
		static Dictionary<string, int> _values;
		static string _path;

		static Dictionary<string, int> values {
			get {
				string path = Environment.GetEnvironmentVariable( "PLAYERPREFS_FILE" ) ?? "playerprefs.txt";
				if( _values == null || path != _path ) {
					_path = path;
					_values = new Dictionary<string, int>();
					if( File.Exists( path ) ) {
						foreach( string line in File.ReadAllLines( path ) ) {
							string[] kv = line.Split( '=' );
							if( kv.Length == 2 && int.TryParse( kv[1], out int v ) ) { _values[kv[0]] = v; }
						}
					}
				}
				return _values;
			}
		}

		static void save() { File.WriteAllLines( _path, values.Select( kv => kv.Key + "=" + kv.Value ) ); }

		public static void SetInt( string key, int value ) {
			values[key] = value;
			// Each change is written to the file at once, unlike Unity, which writes on quit or
			// when PlayerPrefs.Save is called.
			save();
		}

		public static int GetInt( string key ) { return values.TryGetValue( key, out int v ) ? v : 0; }

		public static bool HasKey( string key ) { return values.ContainsKey( key ); }

		public static void DeleteAll() {
			values.Clear();
			save();
		}
	}
}
