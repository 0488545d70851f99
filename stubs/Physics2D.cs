// Stand-in for the Unity engine: 2D physics (Physics2D, Collider2D, BoxCollider2D, CircleCollider2D,
// Rigidbody2D). Bodies move by their velocity and gravity; overlapping triggers get
// OnTriggerEnter2D and OnTriggerExit2D. No collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Physics2D {
		public static Vector2 gravity = new Vector2( 0, -9.81f );
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void reset() {
			gravity = new Vector2( 0, -9.81f );
			clearContacts();
		}

		internal static void clearContacts() { contacts.Clear(); }

		static List<Collider2D> enabledColliders() {
			return Engine.live<Collider2D>().Where( c => c.enabled ).ToList();
		}

		// 点の下にある有効なコライダー（複数ならカメラに近いもの）
		public static Collider2D OverlapPoint( Vector2 point ) {
			Collider2D hit = null;
			foreach( Collider2D c in enabledColliders() ) {
				if( c.contains( point ) && ( hit == null || c.transform.position.z <= hit.transform.position.z ) ) { hit = c; }
			}
			return hit;
		}

		// timeScale が 0 の間は物理も止まる
		internal static void step() {
			// Bodies move once per frame by the frame's delta time, unlike Unity, which steps
			// physics on a fixed timestep.
			float dt = Time.deltaTime;
			if( dt <= 0 ) { return; }
			foreach( Rigidbody2D body in Engine.live<Rigidbody2D>() ) { body.simulate( dt ); }

			List<Collider2D> list = enabledColliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for( int i = 0; i < list.Count; i++ ) {
				for( int j = i + 1; j < list.Count; j++ ) {
					Collider2D a = list[i], b = list[j];
					if( a.gameObject == b.gameObject || !( a.isTrigger || b.isTrigger ) ) { continue; }
					if( a.attachedRigidbody == null && b.attachedRigidbody == null ) { continue; }
					if( a.overlaps( b ) ) { now.Add( ( a, b ) ); }
				}
			}
			foreach( var pair in now.Where( p => !contacts.Contains( p ) ).ToList() ) {
				message( pair.Item1, pair.Item2, "OnTriggerEnter2D" );
			}
			// Only enter and exit are reported; pairs that stay overlapping never get
			// OnTriggerStay2D here, unlike Unity, which sends it on each physics step.
			foreach( var pair in contacts.Where( p => !now.Contains( p ) ).ToList() ) {
				message( pair.Item1, pair.Item2, "OnTriggerExit2D" );
			}
			contacts = now;
		}

		static void message( Collider2D a, Collider2D b, string name ) {
			foreach( var (self, other) in new[] { ( a, b ), ( b, a ) } ) {
				// 破棄された相手とは、Unity 5 と同じく知らせない
				if( self._destroyed || other._destroyed || !self.gameObject.activeInHierarchy ) { continue; }
				foreach( MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList() ) {
					Engine.send( mb, name, other );
				}
			}
		}
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;

		internal Rigidbody2D attachedRigidbody {
			get {
				for( Transform t = transform; t != null; t = t.parent ) {
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if( body != null ) { return body; }
				}
				return null;
			}
		}

		internal Vector2 center {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 p = transform.position;
				// The offset is scaled but not turned by the Transform's rotation, unlike Unity,
				// which rotates it with the object.
				return new Vector2( p.x + offset.x * s.x, p.y + offset.y * s.y );
			}
		}

		// 世界座標での外接矩形（半分の幅と高さ）
		internal abstract Vector2 halfSize { get; }
		internal abstract bool contains( Vector2 p );

		internal bool overlaps( Collider2D other ) {
			if( this is CircleCollider2D a && other is CircleCollider2D b ) {
				float dx = a.center.x - b.center.x, dy = a.center.y - b.center.y, r = a.worldRadius + b.worldRadius;
				return dx * dx + dy * dy < r * r;
			}
			if( this is CircleCollider2D c ) { return other.distanceToBox( c.center ) < c.worldRadius; }
			if( other is CircleCollider2D d ) { return distanceToBox( d.center ) < d.worldRadius; }
			Vector2 h1 = halfSize, h2 = other.halfSize;
			return Mathf.Abs( center.x - other.center.x ) < h1.x + h2.x && Mathf.Abs( center.y - other.center.y ) < h1.y + h2.y;
		}

		float distanceToBox( Vector2 p ) {
			Vector2 h = halfSize, c = center;
			float dx = System.Math.Max( Mathf.Abs( p.x - c.x ) - h.x, 0 ), dy = System.Math.Max( Mathf.Abs( p.y - c.y ) - h.y, 0 );
			return Mathf.Sqrt( dx * dx + dy * dy );
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2( 1, 1 );

		internal override Vector2 halfSize {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector2( Mathf.Abs( size.x * s.x ) * 0.5f, Mathf.Abs( size.y * s.y ) * 0.5f );
			}
		}

		internal override bool contains( Vector2 p ) {
			Vector2 h = halfSize, c = center;
			// The box stays axis-aligned whatever the rotation, unlike Unity, where a
			// BoxCollider2D turns with its Transform.
			return Mathf.Abs( p.x - c.x ) <= h.x && Mathf.Abs( p.y - c.y ) <= h.y;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return radius * System.Math.Max( Mathf.Abs( s.x ), Mathf.Abs( s.y ) );
			}
		}

		internal override Vector2 halfSize { get { return new Vector2( worldRadius, worldRadius ); } }

		internal override bool contains( Vector2 p ) {
			Vector2 c = center;
			float dx = p.x - c.x, dy = p.y - c.y;
			return dx * dx + dy * dy <= worldRadius * worldRadius;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		bool _hasTarget;
		Vector2 _target;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3( value.x, value.y, transform.position.z ); }
		}

		public void MovePosition( Vector2 position ) {
			_target = position;
			_hasTarget = true;
		}

		// 力を物理の1ステップ（0.02 秒）分かける
		public void AddForce( Vector2 force ) {
			velocity = new Vector2( velocity.x + force.x / mass * 0.02f, velocity.y + force.y / mass * 0.02f );
		}

		internal void simulate( float dt ) {
			if( _hasTarget ) {
				_hasTarget = false;
				position = _target;
				return;
			}
			velocity = new Vector2( velocity.x + Physics2D.gravity.x * gravityScale * dt, velocity.y + Physics2D.gravity.y * gravityScale * dt );
			position = new Vector2( position.x + velocity.x * dt, position.y + velocity.y * dt );
		}
	}
}
