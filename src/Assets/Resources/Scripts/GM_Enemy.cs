/*
 * Base enemy behaviour, advanced by an outside per-frame call to update(move) that dispatches on a
 * MOVE, DAMAGE or DEAD state. setDamage is the entry point for hits: it lowers life and either
 * enters DEAD, with a drift away from the player plus score, SP and item drops through the
 * objPlayer and objItem objects, or enters DAMAGE with a knockback and a red/white flash lasting
 * _timeBack frames. Depth comes from the foot position (y minus anchor y) through getPositionZ.
 * checkDelete reports when the enemy has left the play area.
 */
using UnityEngine;

public class GM_Enemy : CMN_ObjectBase {

	public enum STATE {
		MOVE, DAMAGE, DEAD
	};

	protected const float DESTROY_POS_X = 370 * 0.01f;
	protected const float DESTROY_POS_Y1 = 800 * 0.01f;
	protected const float DESTROY_POS_Y2 = -610 * 0.01f;
	protected const float DAMAGE_AREA_Y = 592 * 0.01f;

	protected const float MOVE_SPEED_DEAD = 50 * 0.01f;
	public const float DEFAULT_POS_Z = 600.0f;

	public Vector2 _anchorPoint;
	
	public float _speed;
	public float _life;
	public int _damage;
	public int _score;
	public bool	_notKill;
	public float _knockback = 1.0f;

	public GM_ItemManager.KIND[] _item;


	protected STATE _state;
	protected float _timeState;

	protected Vector2 _moveVec;
	protected float _moveBack;
	protected int _timeBack;
	protected int _countBack;
	
	protected bool _flgDamageAnime;

	protected bool _flgDel;

	public STATE getState ()
	{
		return _state;
	}

	void Awake ()
	{
		_state = STATE.MOVE;
		_timeState = Time.time;

		_moveVec = new Vector2(0,0);
		_moveBack = 0;
		_timeBack = 0;
		_countBack = 0;

		_flgDamageAnime = false;
		_flgDel = false;
	}
	
	public virtual void init (float x, float y)
	{
		float _x = x;
		// Lifts the sprite by the anchor so that the passed y is the foot position; depth is taken
		// from that foot y.
		float _y = y + _anchorPoint.y;
		float _z = getPositionZ( _y - _anchorPoint.y );
		setPosition( _x, _y, _z );
	}

	public virtual void update (float move)
	{
		switch(_state){
		case STATE.MOVE:
			updateMove ( move );
			break;
		case STATE.DAMAGE:
			updateDamage ( move );
			break;
		case STATE.DEAD:
			updateDead ( move );
			break;
		default:
			break;
		}
	}

	protected virtual void updateMove (float move)
	{
	}
	
	protected virtual void updateDamage (float move)
	{
		// Each DAMAGE frame moves the body by the knockback vector, and by -move on y to follow
		// the scroll.
		if (_knockback > 0.0f) {
			Rigidbody2D _rigidbody = GetComponent<Rigidbody2D> ();
			Vector2 movePos = new Vector2 (_rigidbody.position.x + _moveVec.x,
		                               _rigidbody.position.y + _moveVec.y - move);

			_rigidbody.MovePosition (movePos);
		}


		// Alternates white and red each call; setDamage clears the flag, so the first frame is
		// red.
		if (_flgDamageAnime == true) {
			setColor (1, 1, 1);
		} else {
			setColor (1, 0, 0);
		}
		_flgDamageAnime = !_flgDamageAnime;

		// _countBack counts calls in DAMAGE; with _timeBack 3 the counter reaches 3 on the fourth
		// call and the enemy returns to MOVE.
		if (_countBack >= _timeBack) {
			_state = STATE.MOVE;

			_moveBack = 0;
			_timeBack = 0;
			_countBack  = 0;

			setColor (1, 1, 1);
			
			Rigidbody2D _rigidbody = GetComponent<Rigidbody2D> ();
			// Calling MovePosition with the current position replaces the knockback target set
			// above in this same call.
			_rigidbody.MovePosition (_rigidbody.position);
		} else {
			_countBack ++;
		}
	}
	

	protected virtual void updateDead (float move)
	{
		// The dead drift uses only _moveVec; the scroll amount move is not applied.
		setPosition (transform.position.x + _moveVec.x,
		             transform.position.y + _moveVec.y);

		setColor (1, 1, 1);
	}

	protected void changePositionZ (float moveY)
	{
		// Depth for where the foot would be after moving moveY vertically.
		float _z = getPositionZ( transform.position.y - _anchorPoint.y + moveY );
		setPositionZ ( _z );
	}

	protected void changePositionZ ()
	{
		float _z = getPositionZ( transform.position.y - _anchorPoint.y );
		setPositionZ ( _z );
	}

	protected void movePosition (float x, float y)
	{
		float _x = transform.position.x + x;
		float _y = transform.position.y + y;
		float _z = getPositionZ ( _y - _anchorPoint.y );
		setPosition (_x, _y, _z );
	}

	protected virtual void setColor(float r, float g, float b)
	{
		GetComponent<SpriteRenderer> ().material.color = new Color(r, g, b, 1.0f);
	}

	
	protected virtual void setDeadAnime ()
	{
		Animator _anim = GetComponent<Animator> ();
		_anim.SetTrigger("trgDead");
	}

	public static float getPositionZ (float y)
	{
		// Larger y gives larger z: a foot y of 7 gives 600, and a foot y of 5 gives 598.
		return (y - 7) + DEFAULT_POS_Z;
	}

	protected float getDeg360 (float deg)
	{
		if (deg < 0.0f) {
			// Maps a negative angle into 0–360: -30 gives (-30 + 360) % 360 = 330.
			deg = (deg % 360 + 360) % 360;
		} else if (deg >= 360.0f) {
			deg = deg % 360;
		}
		return deg;
	}

	public virtual void setDamage (Vector3 playerPos, int damage, float back, int time, bool addSP)
	{
		// && binds tighter than ||, so hits are ignored when dead, or when at or above the damage
		// line unless damage is at least 99999999.
		if(_state == STATE.DEAD || transform.position.y >= DAMAGE_AREA_Y + _anchorPoint.y && damage < 99999999){
			return;
		}
		
		_life -= damage;
		if ( _life < 0){
			_life = 0;
		}
		// Keeps the longest hit-stun requested so far.
		if (_timeBack < time) {
			_timeBack = time;
		}
		
		float _x = playerPos.x - transform.position.x;
		float _y = playerPos.y - transform.position.y;
		float _deg_rand = Mathf.Atan2 (_y, _x);
		// Adding 180 reverses the enemy-to-player direction. With the player straight left, atan2
		// gives 180 and _deg is 360, so the push goes right.
		float _deg = _deg_rand * Mathf.Rad2Deg + 180;
		_deg_rand = _deg * Mathf.Deg2Rad;
		
		if (_life <= 0){
			_state = STATE.DEAD;
			
			_timeState = Time.time;
			_moveVec.x = MOVE_SPEED_DEAD * Mathf.Cos(_deg_rand);
			_moveVec.y = MOVE_SPEED_DEAD * Mathf.Sin(_deg_rand);
			setRotation(_deg - 90);

			// As a trigger the corpse no longer collides physically.
			GetComponent<Collider2D>().isTrigger = true;
			setDeadAnime();
			setColor(1,0,0);

			GM_PlayerManager _player = GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>();
			_player.addScorePoint(_score,_notKill);

			if(addSP == true && _notKill == false){
				_player.addSP_EnemyDead();
			}

			if(_item.Length > 0){
				// The first item uses the anchor offsets; the rest use 1.5 times those offsets and
				// true for the last argument.
				GameObject.Find("objItem").GetComponent<GM_ItemManager>().addItem(_item[0],transform.position.x,transform.position.y - _anchorPoint.y, _anchorPoint.x, _anchorPoint.y, false);
				for(int ii=1; ii<_item.Length ; ii++){
					GameObject.Find("objItem").GetComponent<GM_ItemManager>().addItem(_item[ii],transform.position.x,transform.position.y - _anchorPoint.y, _anchorPoint.x * 1.5f, _anchorPoint.y * 1.5f, true);
				}
			}
		}
		else{
			_state = STATE.DAMAGE;
			
			_timeState = Time.time;

			// A weaker knock during a stronger one does not replace the current knockback vector.
			if(_moveBack <= back &&
			   _knockback > 0.0f){
				_moveBack = back;
				_moveVec.x = back * _knockback * Mathf.Cos(_deg_rand);
				_moveVec.y = back * _knockback * Mathf.Sin(_deg_rand);
			}

			_flgDamageAnime = false;
			setColor(1,0,0);

			if(addSP == true){
				GameObject.Find("objPlayer").GetComponent<GM_PlayerManager>().addSP_EnemyDamage();
			}
		}
	}

	public bool checkDelete ()
	{
		Vector3 _pos = transform.position;
		// The top edge only removes dead enemies; living ones stay until y exceeds 12. Once set,
		// _flgDel stays true.
		if (_pos.x + _anchorPoint.x <= -DESTROY_POS_X ||
		    _pos.x - _anchorPoint.x >  DESTROY_POS_X ||
		    _pos.y + _anchorPoint.y <= DESTROY_POS_Y2||
		   (_pos.y - _anchorPoint.y >  DESTROY_POS_Y1 && _state == STATE.DEAD) ||
		    _pos.y > 1200 * 0.01f) {
			_flgDel = true;
		}

		return _flgDel;
	}
}
