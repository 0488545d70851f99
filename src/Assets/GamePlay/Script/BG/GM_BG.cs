/*
 * Sets up and scrolls the stage background. init picks three background sprites and an optional
 * wall sprite for a stage, and each stage from 2 to 9 shares its set with its ST1x counterpart. It
 * puts them on the three background blocks and six wall objects, and turns the wall collider on
 * only when there is a wall sprite. update then moves the blocks down by the given amount, keeping
 * them BLOCK_SIZE apart and wrapping them so the strip loops. The boss methods toggle an animator
 * flag on the dark overlay.
 */
using UnityEngine;

public class GM_BG : MonoBehaviour {

	/// <summary>
	/// Height of one background block in world units; three blocks make up MOVE_LOOP = 23.04.
	/// </summary>
	const float BLOCK_SIZE = 7.68f;

	const int BLOCK_MAX = 999999;

	const float POS_START_X = 0.0f;
	const float POS_START_Y = -2.28f;
	const float POS_OFFSET_Y = 13.28f;

	const float MOVE_LOOP = BLOCK_SIZE * 3;

	public GameObject[] _listObjBG = new GameObject[3];
	
	public GameObject _objBG_Stop;

	public GameObject[] _listObjWall = new GameObject[6];

	public GameObject _objWallCollider;

	public GameObject _objBossDark;

	public Sprite _sprStage01a;
	public Sprite _sprStage01b;
	public Sprite _sprStage01c;
	
	public Sprite _sprStage02a;
	public Sprite _sprStage02b;
	public Sprite _sprStage02c;
	public Sprite _sprStage02_Wall;
	
	public Sprite _sprStage03;
	public Sprite _sprStage03_Wall;

	public Sprite _sprStage04;

	public Sprite _sprStage05;
	public Sprite _sprStage05_Wall;
	
	public Sprite _sprStage06a;
	public Sprite _sprStage06b;
	public Sprite _sprStage06c;
	
	public Sprite _sprStage07;
	public Sprite _sprStage07_Wall;

	public Sprite _sprStage08;

	public Sprite _sprStage09;
	
	public Sprite _sprEndless01a;
	public Sprite _sprEndless01b;
	public Sprite _sprEndless01c;
	
	public Sprite _sprEndless02a;
	public Sprite _sprEndless02b;
	public Sprite _sprEndless02c;
	
	public Sprite _sprEndless03;
	public Sprite _sprEndless04;

	bool _flgBG_Stop;
	
	public void init( GM_Global.STAGE stage )
	{
		Sprite[] sprBG = new Sprite[3];

		Sprite sprBG_Wall = null;

		Sprite sprBG_Stop = null;

		// Any stage not listed falls back to the stage 1 sprites with no wall.
		switch( stage ){
		default:
		case GM_Global.STAGE.ST01:
			sprBG[0] = _sprStage01a;
			sprBG[1] = _sprStage01b;
			sprBG[2] = _sprStage01c;
			break;
			
		case GM_Global.STAGE.ST02:
		case GM_Global.STAGE.ST12:
			sprBG[0] = _sprStage02a;
			sprBG[1] = _sprStage02b;
			sprBG[2] = _sprStage02c;

			sprBG_Wall = _sprStage02_Wall;

			break;

		case GM_Global.STAGE.ST03:
		case GM_Global.STAGE.ST13:
			sprBG[0] = _sprStage03;
			sprBG[1] = _sprStage03;
			sprBG[2] = _sprStage03;

			sprBG_Wall = _sprStage03_Wall;
			
			break;

		case GM_Global.STAGE.ST04:
		case GM_Global.STAGE.ST14:
			sprBG[0] = _sprStage04;
			sprBG[1] = _sprStage04;
			sprBG[2] = _sprStage04;
			
			break;

		case GM_Global.STAGE.ST05:
		case GM_Global.STAGE.ST15:
			sprBG[0] = _sprStage05;
			sprBG[1] = _sprStage05;
			sprBG[2] = _sprStage05;

			sprBG_Wall = _sprStage05_Wall;
			
			break;

		case GM_Global.STAGE.ST06:
		case GM_Global.STAGE.ST16:
			sprBG[0] = _sprStage06a;
			sprBG[1] = _sprStage06b;
			sprBG[2] = _sprStage06c;
			break;

		case GM_Global.STAGE.ST07:
		case GM_Global.STAGE.ST17:
			sprBG[0] = _sprStage07;
			sprBG[1] = _sprStage07;
			sprBG[2] = _sprStage07;

			sprBG_Wall = _sprStage07_Wall;
			
			break;

		case GM_Global.STAGE.ST08:
		case GM_Global.STAGE.ST18:
			sprBG[0] = _sprStage08;
			sprBG[1] = _sprStage08;
			sprBG[2] = _sprStage08;
			break;

		case GM_Global.STAGE.ST09:
		case GM_Global.STAGE.ST19:
			sprBG[0] = _sprStage09;
			sprBG[1] = _sprStage09;
			sprBG[2] = _sprStage09;
			break;

		case GM_Global.STAGE.ENDLESS01:
			sprBG[0] = _sprEndless01a;
			sprBG[1] = _sprEndless01b;
			sprBG[2] = _sprEndless01c;
			break;

		case GM_Global.STAGE.ENDLESS02:
			sprBG[0] = _sprEndless02a;
			sprBG[1] = _sprEndless02b;
			sprBG[2] = _sprEndless02c;
			break;

		case GM_Global.STAGE.ENDLESS03:
			sprBG[0] = _sprEndless03;
			sprBG[1] = _sprEndless03;
			sprBG[2] = _sprEndless03;
			break;

		case GM_Global.STAGE.ENDLESS04:
			sprBG[0] = _sprEndless04;
			sprBG[1] = _sprEndless04;
			sprBG[2] = _sprEndless04;
			break;
		}

		// When a stop sprite is set, the still background is shown and update does not scroll.
		if( sprBG_Stop == null ){
			_flgBG_Stop = false;
			
			_objBG_Stop.SetActive( false );
		}
		else{
			_flgBG_Stop = true;
			
			_objBG_Stop.SetActive( true );
			_objBG_Stop.GetComponent<SpriteRenderer>().sprite = sprBG_Stop;
		}

		// sprBG has three entries, so _listObjBG must hold no more than three objects.
		for( int i=0 ; i<_listObjBG.Length ; i++ ){
			_listObjBG[i].GetComponent<SpriteRenderer>().sprite = sprBG[i];
		}

		for( int i=0 ; i<_listObjWall.Length ; i++ ){
			// A null wall sprite leaves every wall object with no sprite.
			_listObjWall[i].GetComponent<SpriteRenderer>().sprite = sprBG_Wall;
		}

		if( sprBG_Wall == null ){
			_objWallCollider.SetActive( false );
		}
		else{
			_objWallCollider.SetActive( true );
		}
	}
	
	public void update( float move )
	{
		if( _flgBG_Stop ){	return;	}

		// Ｙ座標初期化

		float posZero = _listObjBG[0].transform.position.y - move;

		// Block 0 jumps up one full loop once it drops below POS_OFFSET_Y - MOVE_LOOP = -9.76;
		// e.g. -9.8 becomes 13.24.
		if( posZero < POS_OFFSET_Y - MOVE_LOOP ){
			posZero += MOVE_LOOP;
		}
		
		// X is reset to POS_START_X on each call; Z is kept.
		_listObjBG[0].transform.position = new Vector3( POS_START_X, posZero, _listObjBG[0].transform.position.z );
		
		int num = _listObjBG.Length;
		
		// 余り

		for( int i=1 ; i<num ; i++ )
		{
			// Each other block sits BLOCK_SIZE above the one before, and any block above
			// POS_OFFSET_Y wraps down one loop. E.g. with posZero 10, block 1 at 17.68 becomes
			// -5.36 and block 2 at 25.36 becomes 2.32.
			float posY = posZero + (BLOCK_SIZE * i);

			if( posY > POS_OFFSET_Y ){
				posY -= MOVE_LOOP;
			}

			Vector3 pos = new Vector3( POS_START_X, posY, _listObjBG[i].transform.position.z );
			
			_listObjBG[i].transform.position = pos;
		}
	}

	public void startBossBG()
	{
		// Sets the Animator bool flgPlay on the dark overlay; endBossBG clears it.
		_objBossDark.GetComponent<Animator>().SetBool("flgPlay",true);
	}

	public void endBossBG()
	{
		_objBossDark.GetComponent<Animator>().SetBool("flgPlay",false);
	}
}
