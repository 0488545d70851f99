// Stand-in for the Unity engine: Transform (2D: position, scale, rotation about z, parent and children).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Vector3 _localPosition;
		Vector3 _localScale = new Vector3( 1, 1, 1 );
		float _localAngle;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return _parent; }
			set {
				// World position and angle are kept, but the local scale is left unchanged, unlike
				// Unity, which also adjusts it to keep the world scale.
				Vector3 world = position;
				float angle = worldAngle;
				attach( value );
				position = world;
				_localAngle = angle - ( _parent == null ? 0 : _parent.worldAngle );
			}
		}

		internal void attach( Transform p ) {
			if( _parent != null ) { _parent.children.Remove( this ); }
			_parent = p;
			if( p != null ) { p.children.Add( this ); }
		}

		internal void copyLocal( Transform src ) {
			_localPosition = src._localPosition;
			_localScale = src._localScale;
			_localAngle = src._localAngle;
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		internal float worldAngle { get { return _localAngle + ( _parent == null ? 0 : _parent.worldAngle ); } }

		internal Vector3 lossyScale {
			get {
				if( _parent == null ) { return _localScale; }
				Vector3 p = _parent.lossyScale;
				return new Vector3( p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z );
			}
		}

		// 親の空間の点を世界座標へ
		Vector3 parentToWorld( Vector3 local ) {
			if( _parent == null ) { return local; }
			Vector3 s = _parent.lossyScale;
			float rad = _parent.worldAngle * Mathf.Deg2Rad;
			float x = local.x * s.x, y = local.y * s.y;
			Vector3 p = _parent.position;
			return new Vector3( p.x + x * Mathf.Cos( rad ) - y * Mathf.Sin( rad ), p.y + x * Mathf.Sin( rad ) + y * Mathf.Cos( rad ), p.z + local.z * s.z );
		}

		Vector3 worldToParent( Vector3 world ) {
			if( _parent == null ) { return world; }
			Vector3 s = _parent.lossyScale;
			float rad = -_parent.worldAngle * Mathf.Deg2Rad;
			Vector3 p = _parent.position;
			float dx = world.x - p.x, dy = world.y - p.y;
			float x = dx * Mathf.Cos( rad ) - dy * Mathf.Sin( rad ), y = dx * Mathf.Sin( rad ) + dy * Mathf.Cos( rad );
			return new Vector3( s.x == 0 ? 0 : x / s.x, s.y == 0 ? 0 : y / s.y, s.z == 0 ? 0 : ( world.z - p.z ) / s.z );
		}

		public Vector3 position {
			get { return parentToWorld( _localPosition ); }
			set { _localPosition = worldToParent( value ); }
		}

		public Vector3 localPosition {
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 localScale {
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 eulerAngles {
			get { return new Vector3( 0, 0, normalize( worldAngle ) ); }
			set { _localAngle = value.z - ( _parent == null ? 0 : _parent.worldAngle ); }
		}

		public Quaternion rotation {
			get { return Quaternion.aboutZ( worldAngle ); }
		}

		/// <summary>
		/// Only the z angle turns and x and y are ignored, unlike Unity, which rotates about all
		/// three axes.
		/// </summary>
		public void Rotate( float x, float y, float z ) { _localAngle += z; }

		public Transform FindChild( string name ) {
			foreach( Transform c in children ) {
				if( c.gameObject.name == name && !c._destroyed ) { return c; }
			}
			return null;
		}

		static float normalize( float deg ) {
			deg %= 360f;
			return deg < 0 ? deg + 360f : deg;
		}
	}
}
