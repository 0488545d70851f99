/*
 * Base for scene objects, with helpers that set or add to position, scale, rotation and sprite
 * alpha and return the resulting value. It also has virtual pause and resume methods that freeze
 * or restart the Animator. Position and scale helpers look up the Transform with GetComponent on
 * every access.
 */
using UnityEngine;

// 全てのオブジェクトのベースクラス
// 基本的に付いたオブジェクトにとっての必要な機能だけ書いていく
// 各シーン固有の処理は、基本的にシーンマネージャの各Stateで処理する（アニメーション中は、例外もある）

public abstract class CMN_ObjectBase : MonoBehaviour {
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// ----- 表示動作系 -----
	// 表示位置設定
	public Vector3 setPosition( float x, float y ) {
		// Keeps the current z and changes only x and y.
		GetComponent<Transform>().position = new Vector3( x, y, GetComponent<Transform>().position.z );
		return GetComponent<Transform>().position;
	}
	
	public Vector3 setPosition( float x, float y, float z ) {
		GetComponent<Transform>().position = new Vector3( x, y, z );
		return GetComponent<Transform>().position;
	}
	
	// 表示位置加算
	public Vector3 addPosition( float x, float y ) {
		// setPosition already assigns the position; the outer assignment writes the same value
		// again.
		GetComponent<Transform>().position = setPosition( GetComponent<Transform>().position.x + x, GetComponent<Transform>().position.y + y );
		return GetComponent<Transform>().position;
	}
	
	// 表示位置設定
	public Vector3 setPositionX( float x ) {
		GetComponent<Transform>().position = new Vector3( x, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z );
		return GetComponent<Transform>().position;
	}
	
	// 表示位置設定
	public Vector3 setPositionY( float y ) {
		GetComponent<Transform>().position = new Vector3( GetComponent<Transform>().position.x, y, GetComponent<Transform>().position.z );
		return GetComponent<Transform>().position;
	}
	
	// 表示位置設定
	public Vector3 setPositionZ( float z ) {
		GetComponent<Transform>().position = new Vector3( GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, z );
		return GetComponent<Transform>().position;
	}
	
	// 拡大率設定
	public Vector3 setScale( float x, float y ) {
		// The z scale is always reset to 1.
		GetComponent<Transform>().localScale = new Vector3( x, y, 1.0f );
		return GetComponent<Transform>().localScale;
	}
	
	// 拡大率加算
	public Vector3 addScale( float x, float y ) {
		GetComponent<Transform>().localScale = setScale( GetComponent<Transform>().localScale.x + x, GetComponent<Transform>().localScale.y + y );
		return GetComponent<Transform>().localScale;
	}
		
	// 回転角度設定
	public float setRotation( float deg ) {
		float set_deg = deg;
		// 回転が携えたらずれるバグの修正
		if( 360.0f <= set_deg || set_deg < 0.0f ) {
			// Wraps into [0, 360): 370 gives floor(1.03) = 1 and 10, while -30 gives floor(-0.08)
			// = -1 and 330.
			float dumy = Mathf.Floor( set_deg / 360.0f );
			set_deg = set_deg - dumy * 360.0f;
		}
		// Setting eulerAngles this way also zeroes the x and y rotation.
		GetComponent<Transform>().eulerAngles = new Vector3( 0.0f, 0.0f, set_deg );
		return GetComponent<Transform>().eulerAngles.z;
	}
	
	// 回転加算
	public float addRotation( float deg ) {
		GetComponent<Transform>().Rotate( 0.0f, 0.0f, deg );
		return GetComponent<Transform>().eulerAngles.z;
	}
	
	// 透明度
	public float setAlpha( float alpha ) {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		float setAlpha = alpha;
		if( setAlpha > 1.0f ) {
			setAlpha = 1.0f;
		}
		else if( setAlpha < 0.0f ) {
			setAlpha = 0.0f;
		}
		// Resets RGB to white, so any tint on the sprite is lost.
		sprite.color = new Color( 1, 1, 1, setAlpha );
		return setAlpha;
	}
	
	public float addAlpha( float alpha ) {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		// Clamped by setAlpha, so 0.9 + 0.3 = 1.2 becomes 1.0.
		return setAlpha( sprite.color.a + alpha );
	}
	
	// ----- シーン移行系 -----
	// 動作一時停止
	public virtual void pause() {
		// Objects without an Animator are left unchanged.
		Animator anim = GetComponent<Animator>();
		if( anim != null ) {
			anim.speed = 0;
		}
	}
	
	// 動作再開
	public virtual void resume() {
		Animator anim = GetComponent<Animator>();
		if( anim != null ) {
			// Sets speed to 1 whatever the speed was before pause.
			anim.speed = 1;
		}
	}
}
