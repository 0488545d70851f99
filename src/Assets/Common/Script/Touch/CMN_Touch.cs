/*
 * Turns Unity touch input into states for the GameObject this component sits on. A touch only
 * counts if it begins over this object's own 2D collider. Its finger id is then kept, so later
 * Moved, Ended or Canceled phases of that finger are reported. Tap checks and flick checks share
 * that one tracked id. The screen and world positions of the last reported touch are stored for
 * the position getters.
 */
using UnityEngine;

public class CMN_Touch : MonoBehaviour {

	public enum TOUCH_STATE{
		NONE,
		BEGAN,
		END,
		MOVE,
		FLICK_UP,
		FLICK_DOWN,
	}

	/// <summary>
	/// Minimum vertical travel for a flick, in screen pixels, measured from where the touch began.
	/// </summary>
	const float FLICK_LENGTH = 40.0f;
	
	Vector2 _touchStartPos;
	Vector2 _touchPos;
	Vector2 _touchPosOrigin;

	/// <summary>
	/// -1 means no finger is tracked.
	/// </summary>
	int _touchId = -1;

	public Vector2 getTouchPosition(){
		return _touchPos;
	}

	public void init()
	{
		_touchId = -1;
	}
	
	/// <summary>
	/// Looks only at the first touch, and stores its positions even when the result is NONE.
	/// </summary>
	public TOUCH_STATE checkTouch_Single()
	{
		if( Input.touchCount <= 0 ){	return TOUCH_STATE.NONE;	}
		
		Touch touch = Input.GetTouch(0);

		_touchPosOrigin = touch.position;
		_touchPos = (Vector2)Camera.main.ScreenToWorldPoint(touch.position);

		return checkTouch(touch);
	}

	public TOUCH_STATE checkTouch_Multi()
	{
		if( Input.touchCount <= 0 ){	return TOUCH_STATE.NONE;	}
		
		// The first touch whose state is not NONE wins, and only its position is stored.
		foreach( Touch touch in Input.touches ){
			TOUCH_STATE ret = checkTouch(touch);
			
			if( ret != TOUCH_STATE.NONE ){
				_touchPosOrigin = touch.position;
				_touchPos = (Vector2)Camera.main.ScreenToWorldPoint(touch.position);
				
				return ret;
			}
		}

		return TOUCH_STATE.NONE;
	}

	TOUCH_STATE checkTouch( Touch touch )
	{
		if( touch.phase == TouchPhase.Began ){
			Vector2 position = Camera.main.ScreenToWorldPoint(touch.position);
			Collider2D hit = Physics2D.OverlapPoint(position);
			
			// OverlapPoint returns a single collider, so where colliders overlap, this object may
			// not be the one returned.
			if( hit && gameObject.GetComponent<Collider2D>()==hit ){

				_touchId = touch.fingerId;
				
				return TOUCH_STATE.BEGAN;
			}
		}
		else {
			if( _touchId == touch.fingerId ){
				if( touch.phase == TouchPhase.Ended ){
					_touchId = -1;
					
					return TOUCH_STATE.END;
				}
				else if( touch.phase == TouchPhase.Canceled ){
					_touchId = -1;
					
					return TOUCH_STATE.END;
				}
				else if( touch.phase == TouchPhase.Moved ){
					return TOUCH_STATE.MOVE;
				}
			}
		}
		
		return TOUCH_STATE.NONE;
	}

	public TOUCH_STATE checkFlick_Multi()
	{
		if( Input.touchCount <= 0 ){	return TOUCH_STATE.NONE;	}

		foreach( Touch touch in Input.touches ){
			TOUCH_STATE ret = checkFlick(touch);

			if( ret != TOUCH_STATE.NONE ){
				return ret;
			}
		}

		return TOUCH_STATE.NONE;
	}

	TOUCH_STATE checkFlick( Touch touch )
	{
		if( touch.phase == TouchPhase.Began ){
			Vector2 position = Camera.main.ScreenToWorldPoint(touch.position);
			Collider2D hit = Physics2D.OverlapPoint(position);
			
			if( hit && gameObject.GetComponent<Collider2D>()==hit ){
				
				_touchId = touch.fingerId;
				_touchStartPos = touch.position;

				return TOUCH_STATE.BEGAN;
			}
		}
		else {
			if( _touchId == touch.fingerId ){
				
				if( touch.phase == TouchPhase.Moved ){
					Vector2 nowPos = touch.position;

					// Only the size of x is compared, so its sign does not matter; y grows upward
					// on screen. E.g. start (100,200), now (110,250): x=-10, y=50, vertical wins
					// and 50>=40 gives FLICK_UP.
					float x = _touchStartPos.x - nowPos.x;
					float y = nowPos.y - _touchStartPos.y;

					if( Mathf.Abs(y) > Mathf.Abs(x) ){
						if( y >= FLICK_LENGTH ){
							// Tracking stops here, so one swipe yields at most one flick.
							_touchId = -1;
							return TOUCH_STATE.FLICK_UP;
						}
						else if( y <= -FLICK_LENGTH ){
							_touchId = -1;
							return TOUCH_STATE.FLICK_DOWN;
						}
					}
				}
				else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ){
					_touchId = -1;
				}
			}
		}
		
		return TOUCH_STATE.NONE;
	}

	public Vector2 getTouchPositionUI()
	{
		return (Vector2)GameObject.Find("CameraUI").GetComponent<Camera>().ScreenToWorldPoint(_touchPosOrigin);
	}
	
}
