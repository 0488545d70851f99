// Plays the part of Unity's player: loads scenes, steps frames, turns typed commands into
// touches and keys, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the engine one command at a time; after press, _held and _heldPos keep finger 0 reported
/// in every later frame, tap and drag until release.
/// </summary>
public class Player {
	readonly TextWriter _out;
	bool _held;				// 押したままの指
	Vector2 _heldPos;		// その画面上の位置

	public Player( TextWriter output ) {
		_out = output;
		Engine.reset();
		Engine.print = line => _out.WriteLine( line );
		Scenes.register();
	}

	public void start( string scene ) { Engine.loadScene( scene ); }

	public string scene { get { return Engine.sceneName; } }

	// 1行のコマンドを実行する（quit か終了で false）。数の足りない・読めない行や、無い物を指す行は知らせて次へ
	public bool run( string line ) {
		string[] w = line.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		// Blank lines and lines whose first word starts with # do nothing and only report whether
		// the game has quit.
		if( w.Length == 0 || w[0].StartsWith( "#" ) ) { return !Engine.quit; }
		// The words after the command are joined by single spaces, so "tap   1.5  2" passes "1.5
		// 2", which screenPoint reads as a world point.
		string rest = string.Join( " ", w.Skip( 1 ) );
		try {
			switch( w[0] ) {
				case "wait": wait( num( w[1] ) ); break;
				case "frames": frames( (int)num( w[1] ) ); break;
				case "tap": tap( rest ); break;
				case "press": press( rest ); break;
				case "drag": drag( num( w[1] ), num( w[2] ) ); break;
				case "release": release(); break;
				case "key": key( rest ); break;
				case "answer": answer( rest == "yes" ); break;
				case "show": foreach( string s in screen() ) { _out.WriteLine( s ); } break;
				case "quit": return false;
				default: _out.WriteLine( "unknown command: " + w[0] ); break;
			}
		}
		catch( Exception e ) when( e is IndexOutOfRangeException || e is FormatException || e is ArgumentException ) {
			_out.WriteLine( "cannot run \"" + line.Trim() + "\": " + e.Message );
		}
		return !Engine.quit;
	}

	static float num( string s ) { return float.Parse( s, CultureInfo.InvariantCulture ); }

	// ----- フレーム -----
	public void frames( int n ) {
		for( int i = 0; i < n && !Engine.quit; i++ ) {
			// A held finger is added again as Stationary before each frame, so the game keeps
			// seeing it down between commands.
			if( _held ) { Input.addTouch( _heldPos.x, _heldPos.y, TouchPhase.Stationary ); }
			Engine.step();
		}
	}

	/// <summary>
	/// Math.Round rounds halves to even, so exactly 2.5 frames runs 2 frames, and less than half a
	/// frame runs none.
	/// </summary>
	public void wait( float seconds ) { frames( (int)Math.Round( seconds / Engine.FRAME ) ); }

	// 指 0 以外のタッチの間、押したままの指 0 は止まったまま
	void step( TouchPhase phase, Vector2 pos, int fingerId = 0 ) {
		// Only a second finger needs the held finger 0 beside it; press, drag and release send
		// finger 0 itself.
		if( fingerId != 0 ) { Input.addTouch( _heldPos.x, _heldPos.y, TouchPhase.Stationary ); }
		Input.addTouch( pos.x, pos.y, phase, fingerId );
		Engine.step();
	}

	// ----- タッチ -----
	// 押したままの指がある時は2本目の指
	public void tap( string target ) {
		Vector2 pos = screenPoint( target );
		int fingerId = _held ? 1 : 0;
		step( TouchPhase.Began, pos, fingerId );
		step( TouchPhase.Ended, pos, fingerId );
	}

	public void press( string target ) {
		_heldPos = screenPoint( target );
		_held = true;
		step( TouchPhase.Began, _heldPos );
	}

	public void drag( float x, float y ) {
		// x and y are an absolute world position, not an offset from the press.
		_heldPos = Camera.main.worldToScreen( new Vector3( x, y, 0 ) );
		step( TouchPhase.Moved, _heldPos );
	}

	public void release() {
		_held = false;
		step( TouchPhase.Ended, _heldPos );
	}

	public void key( string name ) {
		Input.pressKey( name == "escape" ? KeyCode.Escape : KeyCode.None );
		Engine.step();
	}

	public void answer( bool yes ) {
		AndroidDialog.answer( yes );
		frames( 1 );
	}

	// ----- 対象 -----
	// 名前、名前が重なる時はパス（の末尾）、または世界座標 "X Y"
	public GameObject find( string target ) {
		List<GameObject> active = Engine.sceneObjects().Where( go => go.activeInHierarchy ).ToList();
		// An exact name wins; otherwise the first active object whose path ends with the text, so
		// "Window3/btnEnter" picks one of several btnEnter. Gives null when nothing matches.
		return active.FirstOrDefault( go => go.name == target ) ?? active.FirstOrDefault( go => path( go ).EndsWith( target ) );
	}

	Vector2 screenPoint( string target ) {
		string[] xy = target.Split( ' ' );
		// Two words whose first parses as a number are a world point; a bad second word then
		// throws FormatException.
		if( xy.Length == 2 && float.TryParse( xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x ) ) {
			return Camera.main.worldToScreen( new Vector3( x, num( xy[1] ), 0 ) );
		}
		GameObject go = find( target ) ?? throw new ArgumentException( "nothing named " + target );
		return Camera.main.worldToScreen( go.transform.position );
	}

	public static string path( GameObject go ) {
		Transform parent = go.transform.parent;
		return parent == null ? go.name : path( parent.gameObject ) + "/" + go.name;
	}

	// ----- 画面 -----
	// シーン名と、絵を描いているアクティブな物（奥から手前へ）
	public List<string> screen() {
		var lines = new List<string> { "== " + Engine.sceneName + " ==" };
		// Far objects (larger z) come first, and equal z keeps scene order.
		var drawn = Engine.sceneObjects()
			.Where( go => go.activeInHierarchy )
			.Select( go => go.GetComponent<SpriteRenderer>() )
			.Where( r => r != null && r.enabled && r.sprite != null )
			.Select( ( r, i ) => ( r, i ) )
			.OrderByDescending( t => t.r.transform.position.z ).ThenBy( t => t.i );
		foreach( var (r, _) in drawn ) {
			Vector3 p = r.transform.position;
			float alpha = r.color.a * r.material.color.a;
			// Each line is path, sprite name, x and y; " a=" is added when sprite alpha times
			// material alpha is below 1, e.g. 0.5 × 0.8 gives " a=0.40".
			lines.Add( string.Format( CultureInfo.InvariantCulture, "{0} {1} {2:0.00} {3:0.00}{4}", path( r.gameObject ), r.sprite.name, p.x, p.y,
				alpha < 1f ? string.Format( CultureInfo.InvariantCulture, " a={0:0.00}", alpha ) : "" ) );
		}
		return lines;
	}
}
