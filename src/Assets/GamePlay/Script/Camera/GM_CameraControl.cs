/*
 * Shakes the main camera. shake sets a strength and a frame count. Each Update then offsets the
 * camera by that strength in a random direction and lowers it by powerMax/time per frame. When the
 * strength reaches zero, the camera returns to (0,0).
 */
using UnityEngine;

public class GM_CameraControl : CMN_ObjectBase {

	CMN_Camera2D _camera;

	float _power;		// 揺れ幅
	float _powerMax;	// 揺れ幅
	
	int _time;			// 揺れ時間
	
	float _rotVec;	// 角度
	
	bool _flgShake;
	
	void Awake()
	{
		_camera = GameObject.Find("CameraMain").GetComponent<CMN_Camera2D>();

		_power = 0.0f;

		_power = 0.0f;
		
		_time = 0;
		
		_rotVec = 0.0f;
		
		_flgShake = false;
	}
	
	public void Update()
	{
		if( _flgShake ){
			
			float rad = _rotVec * Mathf.Deg2Rad;
			
			float x = _power * Mathf.Sin(rad);
			float y = _power * Mathf.Cos(rad);
			
			_camera.setPosition( x, y );

			_power -= _powerMax / _time;
			
			if( _power <= 0.0f ){
				_flgShake = false;
				
				_camera.setPosition( 0.0f, 0.0f );
				
				return;
			}

			// Turns 90 to 270 degrees each frame, so consecutive offsets point roughly away from
			// each other.
			_rotVec += Random.Range(0.0f,180.0f) + 90.0f;
			if( _rotVec >= 360.0f ){
				_rotVec -= 360.0f;
			}
		}
	}
	
	public void shake( float power, int time )
	{
		if( time <= 0 ){	return;	}

		_powerMax = power;
		
		_power = power;
		_time = time;

		_rotVec = Random.Range(0.0f,360.0f);
		
		_flgShake = true;
	}
}
