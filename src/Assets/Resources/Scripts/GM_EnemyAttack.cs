/*
 * Enemy projectile that moves in a straight line by a fixed per-update vector, set up by init. It
 * is marked for removal when delete awards its score or when it leaves the play area.
 */
using UnityEngine;

public class GM_EnemyAttack : CMN_ObjectBase {

	public enum KIND {
		NORMAL
	};



	private const float DESTROY_POS_X = 370 * 0.01f;
	private const float DESTROY_POS_Y1 = 800 * 0.01f;
	private const float DESTROY_POS_Y2 = -610 * 0.01f;

	public const float DEFAULT_POS_Z = 600.0f;

	public Vector2 _anchorPoint;
	
	public KIND _kind;

	public int _damage;
	public int _score;

	private Vector2 _moveVec;

	private bool _flgDel;

	void Awake ()
	{
		_moveVec = new Vector2(0, 0);
		_flgDel = false;
	}


	public void init (float x, float y, float speed, float rot)
	{
		setPosition(x, y);
		float _rot = rot * Mathf.Deg2Rad;
		// Angle in degrees: rot 90 with speed 0.05 gives about (0, 0.05) per update call.
		_moveVec.x = speed * Mathf.Cos( _rot );
		_moveVec.y = speed * Mathf.Sin( _rot );
	}
	
	public void update ()
	{
		switch(_kind){
		case KIND.NORMAL:
		default:
			break;
		}
		addPosition ( _moveVec.x, _moveVec.y );
	}

	public void delete ()
	{
		_flgDel = true;

		// Passes true as addScorePoint's second argument, as GM_Enemy does for enemies flagged
		// _notKill.
		GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().addScorePoint(_score, true);
	}

	public bool checkDelete ()
	{
		Vector3 _pos = transform.position;
		if (_pos.x + _anchorPoint.x <= -DESTROY_POS_X ||
		    _pos.x - _anchorPoint.x >  DESTROY_POS_X ||
		    _pos.y + _anchorPoint.y <= DESTROY_POS_Y2||
		    _pos.y - _anchorPoint.y >  DESTROY_POS_Y1) {
			_flgDel = true;
		}
		return _flgDel;
	}
}
