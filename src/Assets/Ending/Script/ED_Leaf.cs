/*
 * A falling leaf: it spawns at a random x within ±3.6 at height 6.2, drops a random 0.03 to 0.1
 * units and turns up to ±5 degrees each frame, and destroys itself at -6.2.
 */
using UnityEngine;

public class ED_Leaf : MonoBehaviour {

	const float POS_Y_START = 6.2f;
	const float POS_Z_START = 200;

	const float POS_X_MAX = 3.6f;

	const float MOVE_MIN = 0.03f;
	const float MOVE_MAX = 0.1f;
	const float ROT_MAX = 5.0f;

	float _move;
	float _rot;

	void Start () {
		float x = Random.Range(-POS_X_MAX, POS_X_MAX);

		transform.position = new Vector3(x, POS_Y_START, POS_Z_START);
		
		_move = Random.Range(MOVE_MIN, MOVE_MAX);
		_rot = Random.Range(-ROT_MAX, ROT_MAX);
	}

	void Update ()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y-_move, transform.position.z);

		transform.Rotate(0, 0, _rot);

		if( transform.position.y <= -POS_Y_START ){
			Destroy(gameObject);
		}
	}
}
