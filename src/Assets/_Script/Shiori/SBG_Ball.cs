/*
 * Keeps a ball from moving beyond a circle of radius 3.18 around (0, 0.4) in the circle's upper
 * half, and carries a flag for balls launched through the amplifier; the ball manager calls update
 * each frame.
 */
using UnityEngine;

public class SBG_Ball : MonoBehaviour
{
	private const float COLLISION_AREA = 3.18f;				// ボールの立体的な当たり判定球半径
	private const float COLLISION_CENTER_X = 0f;			// ボールの立体的な当たり判定球の中心
	private const float COLLISION_CENTER_Y = 0.4f;

	// 内部で使うデータ
	private bool _flgTouchAmplifier;	// アンプライアに触れたかどうか


	void Awake()
	{
		_flgTouchAmplifier = false;
	}

	// 更新
	public void update()
	{
		// ボール同士の当たり判定（半径3.18の立体的な球でやるため、当たった際に地面に沈み込むのを防ぐ）
		Vector2 center = new Vector2( COLLISION_CENTER_X, COLLISION_CENTER_Y );
		float xDis = transform.position.x - center.x;
		float yDis = transform.position.y - center.y;

		// ３次元上で距離が 3.18 になるように位置補正
		if( ( xDis * xDis + yDis * yDis ) > COLLISION_AREA * COLLISION_AREA )
		{
			// Only balls farther than 3.18 from the center are corrected, and only when their
			// angle from the center is 0 to under 180 degrees, so balls below the center's height
			// are left alone. The ball is then moved back onto the circle along that same angle.
			float angleR = Mathf.Atan2( yDis, xDis );
			float angleD = angleR * Mathf.Rad2Deg;
			if( angleD >= 0f && angleD < 180f )		// 中心より上の球だけに補正を入れる
			{
				float posX = center.x + Mathf.Cos( angleR ) * COLLISION_AREA;
				float posY = center.y + Mathf.Sin( angleR ) * COLLISION_AREA;
				transform.position = new Vector3( posX, posY, transform.position.z );


				// 移動する方向を補正する（移動方向が中心点へ向かう場合だけ補正をかける）
				Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
				float velocityAngleR = Mathf.Atan2( velocity.y, velocity.x );
				float velocityAngleD = velocityAngleR * Mathf.Rad2Deg;
				// result is the angle between the velocity and the outward direction, wrapped to
				// (-180, 180]. When its size is under 90 the ball is moving outward, and the
				// velocity is replaced by the tangent direction at the same speed. Example: a ball
				// straight above the center (90°) moving at 60° gives 30, so it is sent along 0°,
				// to the right.
				float result = (angleD - velocityAngleD);
				if( result > 180f )		result -= 360f;
				if( result > -90f && result < 90f )
				{
					if( result >= 0 )		velocityAngleR = (angleD - 90f) * Mathf.Deg2Rad;		// 時計回りに移動
					else if( result < 0 )	velocityAngleR = (angleD + 90f) * Mathf.Deg2Rad;		// 反時計回りに移動
					velocityAngleD = velocityAngleR * Mathf.Rad2Deg;

					float speed = Mathf.Sqrt( velocity.x * velocity.x + velocity.y * velocity.y );
					float forceX = Mathf.Cos( velocityAngleR ) * speed;
					float forceY = Mathf.Sin( velocityAngleR ) * speed;
					GetComponent<Rigidbody2D>().velocity = new Vector2( forceX, forceY );
				}
			}
		}
	}

	// アンプライアに触れたかどうか
	public bool checkTouchAmplifier()
	{
		return _flgTouchAmplifier;
	}

	// アンプライアに触れたというフラグを立てる
	public void touchAmplifier()
	{
		_flgTouchAmplifier = true;
	}
}
