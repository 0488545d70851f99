// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Objects compare equal to null once destroyed; Instantiate deep-copies a
// GameObject and points references inside the original at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		internal bool _destroyed;

		static bool isNull( Object o ) { return o is null || o._destroyed; }

		public static implicit operator bool( Object o ) { return !isNull( o ); }

		public static bool operator ==( Object a, Object b ) {
			if( isNull( a ) || isNull( b ) ) { return isNull( a ) && isNull( b ); }
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b ) { return !( a == b ); }

		public override bool Equals( object o ) { return o is Object other ? this == other : ( o == null && isNull( this ) ); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode( this ); }

		public static T Instantiate<T>( T original ) where T : Object { return Cloner.Clone( original ); }

		public static void Destroy( Object obj ) {
			if( obj is not null ) { Engine.destroyQueue.Add( obj ); }
		}

		public static void DontDestroyOnLoad( Object obj ) {
			GameObject go = obj as GameObject ?? ( obj as Component )?.gameObject;
			// The whole hierarchy is kept by marking its root even when the object is a child,
			// unlike Unity, where DontDestroyOnLoad only works on root objects.
			go.transform.root.gameObject._kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		internal bool _activeSelf = true;
		internal bool _prefab;
		internal bool _kept;
		internal readonly List<Component> _components = new List<Component>();
		readonly Transform _transform;

		// 新しいオブジェクト（シーン構築中のホストが呼ぶ）
		public GameObject( string name ) {
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			_components.Add( _transform );
			Engine.register( this );
		}

		public Transform transform { get { return _transform; } }

		public bool activeInHierarchy {
			get { return !_destroyed && _activeSelf && ( _transform.parent is null || _transform.parent.gameObject.activeInHierarchy ); }
		}

		// プレハブ（シーン外）に属するか
		internal bool isPrefab { get { return _transform.root.gameObject._prefab; } }

		public void SetActive( bool value ) {
			bool was = activeInHierarchy;
			_activeSelf = value;
			if( !was && activeInHierarchy ) { Engine.activated( this ); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }

		public Component AddComponent( Type type ) {
			Component c = (Component)Activator.CreateInstance( type, true );
			c.gameObject = this;
			_components.Add( c );
			if( !Engine.building && !isPrefab && activeInHierarchy ) { Engine.awake( c ); }
			return c;
		}

		public T GetComponent<T>() {
			foreach( Component c in _components ) {
				if( c is T t && !c._destroyed ) { return t; }
			}
			return default( T );
		}

		internal IEnumerable<Component> components { get { return _components.Where( c => !c._destroyed ); } }

		public static GameObject Find( string name ) {
			return Engine.sceneObjects().FirstOrDefault( go => go.name == name && go.activeInHierarchy );
		}

		public override string ToString() { return name; }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				bool was = _enabled;
				_enabled = value;
				// Only the off-to-on change is reported; switching a behaviour off calls nothing
				// here, unlike Unity, which sends OnDisable.
				if( !was && value ) { onEnable(); }
			}
		}
		internal virtual void onEnable() { }
	}

	public class MonoBehaviour : Behaviour {
		internal bool _awakened;
		internal bool _started;
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }

	// Instantiate の複製: GameObject を子とコンポーネントごとに複製し、元の中を指す参照を複製側へ向け直す
	static class Cloner {
		public static T Clone<T>( T original ) where T : Object {
			GameObject srcRoot = original as GameObject ?? ( original as Component ).gameObject;
			var map = new Dictionary<Object, Object>( ReferenceEqualityComparer.Instance );
			GameObject copy = copyTree( srcRoot, null, map );
			foreach( var pair in map.ToList() ) {
				if( pair.Key is Component src && !( src is Transform ) ) { copyFields( src, (Component)pair.Value, map ); }
			}
			foreach( var pair in map ) {
				if( pair.Key is Transform src ) { ( (Transform)pair.Value ).copyLocal( src ); }
			}
			copy.name = srcRoot.name + "(Clone)";
			// The root copy keeps the source's local angle, so a source under a rotated parent
			// comes out turned differently, unlike Unity, which gives the clone the original's
			// world rotation.
			copy.transform.localPosition = srcRoot.transform.position;
			copy.transform.localScale = srcRoot.transform.localScale;
			if( !Engine.building && copy.activeInHierarchy ) { Engine.activated( copy ); }
			return (T)map[original];
		}

		static GameObject copyTree( GameObject src, Transform parent, Dictionary<Object, Object> map ) {
			GameObject dst = new GameObject( src.name );
			dst.tag = src.tag;
			dst._activeSelf = src._activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if( parent != null ) { dst.transform.attach( parent ); }
			foreach( Component c in src.components ) {
				if( c is Transform ) { continue; }
				Component n = (Component)Activator.CreateInstance( c.GetType(), true );
				n.gameObject = dst;
				dst._components.Add( n );
				map[c] = n;
			}
			foreach( Transform child in src.transform.children.ToList() ) {
				copyTree( child.gameObject, dst.transform, map );
			}
			return dst;
		}

		static void copyFields( Component src, Component dst, Dictionary<Object, Object> map ) {
			bool engine = src.GetType().Assembly == typeof( Object ).Assembly;
			for( Type t = src.GetType(); t != null && t != typeof( Component ); t = t.BaseType ) {
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if( f.IsInitOnly || typeof( Delegate ).IsAssignableFrom( f.FieldType ) ) { continue; }
					// スクリプトは Unity と同じく保存される項目（public か [SerializeField]）だけ
					if( !engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) { continue; }
					if( t == typeof( MonoBehaviour ) ) { continue; }
					f.SetValue( dst, remap( f.GetValue( src ), map ) );
				}
			}
		}

		static object remap( object value, Dictionary<Object, Object> map ) {
			if( value is Object o ) { return map.TryGetValue( o, out Object n ) ? n : o; }
			if( value is Array arr ) {
				Array copy = (Array)arr.Clone();
				for( int i = 0; i < copy.Length; i++ ) { copy.SetValue( remap( arr.GetValue( i ), map ), i ); }
				return copy;
			}
			if( value is IList list && value.GetType().IsGenericType ) {
				IList copy = (IList)Activator.CreateInstance( value.GetType() );
				foreach( object v in list ) { copy.Add( remap( v, map ) ); }
				return copy;
			}
			// Only Object references, arrays, generic lists and ICloneable values get their own
			// copy; other class instances stay shared between original and clone, unlike Unity,
			// which copies serialized plain classes.
			if( value is ICloneable c && !( value is string ) ) { return c.Clone(); }
			return value;
		}
	}
}
