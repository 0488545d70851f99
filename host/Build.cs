// The editor's part: small helpers with which each scene function builds its GameObjects,
// adds the game's components and sets their fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Build {
	/// <summary>
	/// Both caches are static and keyed by name. Every later request for the same name returns the
	/// instance made first, across every scene built in the process.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	// 名前の付いた空白の絵（同じ名前は同じ物）
	public static Sprite sprite( string name ) {
		// On a miss, the new Sprite is stored before it is returned. A null name makes the
		// Dictionary lookup throw ArgumentNullException.
		if( !sprites.TryGetValue( name, out Sprite s ) ) { sprites[name] = s = new Sprite( name ); }
		return s;
	}

	/// <summary>
	/// Names are prefix plus index: spriteList("walk", 3) gives the sprites "walk0", "walk1" and
	/// "walk2". A count of 0 gives an empty array, and a negative count makes the array allocation
	/// throw.
	/// </summary>
	public static Sprite[] spriteList( string prefix, int count ) {
		Sprite[] list = new Sprite[count];
		for( int i = 0; i < count; i++ ) { list[i] = sprite( prefix + i ); }
		return list;
	}

	// 名前の付いた無音の音（長さ秒）
	public static AudioClip clip( string name, float length = 1f ) {
		// length is used only when the clip is first created. A later call with the same name and
		// a different length returns the first clip unchanged.
		if( !clips.TryGetValue( name, out AudioClip c ) ) { clips[name] = c = new AudioClip( name, length ); }
		return c;
	}

	public static GameObject obj( string name, GameObject parent = null, float x = 0, float y = 0, float z = 0 ) {
		GameObject go = new GameObject( name );
		if( parent != null ) { go.transform.parent = parent.transform; }
		// The position is set after parenting, so x, y and z are relative to the parent when one
		// is given.
		go.transform.localPosition = new Vector3( x, y, z );
		return go;
	}

	// シーン外のプレハブ
	public static GameObject prefab( string name ) { return Engine.prefab( name ); }

	public static T add<T>( GameObject go ) where T : Component { return go.AddComponent<T>(); }

	public static T add<T>( string name, GameObject parent = null, float x = 0, float y = 0 ) where T : Component {
		return obj( name, parent, x, y ).AddComponent<T>();
	}

	public static SpriteRenderer draw( GameObject go, string spriteName ) {
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		// A null name leaves the renderer empty instead of creating a sprite. button relies on
		// this and assigns its own sprite afterwards.
		r.sprite = spriteName == null ? null : sprite( spriteName );
		return r;
	}

	public static BoxCollider2D box( GameObject go, float w, float h, bool trigger = false ) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2( w, h );
		c.isTrigger = trigger;
		return c;
	}

	public static CircleCollider2D circle( GameObject go, float radius, bool trigger = false ) {
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// タッチで押せる物（絵と当たり判定と CMN_Touch）
	public static CMN_Touch touch( string name, GameObject parent, float x, float y, float w, float h, string spriteName = null ) {
		GameObject go = obj( name, parent, x, y );
		if( spriteName != null ) { draw( go, spriteName ); }
		// The box is always added and the sprite only when named, so passing no spriteName gives
		// an invisible touch area, like the full-screen ones the scenes use.
		box( go, w, h );
		return go.AddComponent<CMN_Touch>();
	}

	// OFF/ON の絵と当たり判定のある CMN_Button（絵は既定で NAME_off と NAME_on）
	public static CMN_Button button( string name, GameObject parent, float x, float y, float w, float h, string off = null, string on = null ) {
		GameObject go = obj( name, parent, x, y );
		CMN_Button b = add<CMN_Button>( go );
		// With no names given, button("btnPause", ...) uses "btnPause_off" and "btnPause_on".
		b._spBtnOff = sprite( off ?? name + "_off" );
		b._spBtnOn = sprite( on ?? name + "_on" );
		// The renderer starts out showing the OFF sprite.
		draw( go, null ).sprite = b._spBtnOff;
		box( go, w, h );
		return b;
	}

	// 数字のスコア: 子の桁（右端が1の位）に 0..9 と null の絵
	public static GM_Score score( GameObject go, int digits, float width = 0.3f ) {
		GM_Score s = add<GM_Score>( go );
		s._overNull = true;
		// Indices 0 to 9 hold the sprites named "0" to "9", and index 10 holds the "null" sprite.
		s._spriteNum = Enumerable.Range( 0, 10 ).Select( i => sprite( i.ToString() ) ).Append( sprite( "null" ) ).ToArray();
		s._renderNum = new SpriteRenderer[digits];
		for( int i = 0; i < digits; i++ ) {
			// Digit i sits at x = -i * width, so 8 digits of width 0.3 run from 0 (the ones digit)
			// left to -2.1. Each digit starts showing "null".
			s._renderNum[i] = draw( obj( "digit" + i, go, -i * width, 0 ), "null" );
		}
		return s;
	}

	public static GM_Score score( string name, GameObject parent, float x, float y, int digits, float width = 0.3f ) {
		return score( obj( name, parent, x, y ), digits, width );
	}

	// 名前で項目を設定する（private の [SerializeField] も）
	public static void set( object target, string field, object value ) {
		// DeclaredOnly is used on each type while walking up the BaseType chain, so private fields
		// declared in base classes are also found. When a name repeats, the most derived
		// declaration wins.
		for( Type t = target.GetType(); t != null; t = t.BaseType ) {
			FieldInfo f = t.GetField( field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
			if( f != null ) {
				// SetValue throws when value cannot be assigned to the field's type.
				f.SetValue( target, value );
				return;
			}
		}
		throw new ArgumentException( target.GetType().Name + " has no field " + field );
	}

	// アニメーションのクリップ: 時間 length の後、コンポーネントの項目を設定する
	public static Animator.Clip clipSets( Animator anim, string name, float length, string component, string field, object value, string path = "" ) {
		// The only key sits at time == length, so the field changes just when the clip ends. path
		// is passed through as given and is empty by default.
		Animator.Clip c = new Animator.Clip { name = name, length = length };
		c.keys.Add( new Animator.Key { time = length, path = path, component = component, field = field, value = value } );
		anim.clips.Add( c );
		return c;
	}

	// どのシーンにもある物: CMN_SystemManager、CameraMain、CameraUI
	public static void common() {
		add<CMN_SystemManager>( "SystemManager" );
		// Both cameras sit at z -10, but only the main camera gets the MainCamera tag.
		GameObject main = obj( "CameraMain", null, 0, 0, -10 );
		main.tag = "MainCamera";
		add<Camera>( main );
		add<CMN_Camera2D>( main );
		GameObject ui = obj( "CameraUI", null, 0, 0, -10 );
		add<Camera>( ui );
		add<CMN_Camera2D>( ui );
	}
}
