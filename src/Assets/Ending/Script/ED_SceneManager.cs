/*
 * Runs the ending scene. For _leafEndTime seconds after start it spawns one leaf every LEAF_TIME
 * seconds, cycling through seven colours. Once the end animation flag is on, a touch beginning on
 * _btnScreen loads the Menu_Load scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ED_SceneManager : MonoBehaviour {

	const float LEAF_TIME = 0.07f;
	const int LEAF_COLOR_NUM = 7;

	public CMN_Touch _btnScreen;
	public CMN_AnimatorFlag _clsAnimeFlg_End;

	public GameObject _pfLeafRed;
	public GameObject _pfLeafGreen;
	public GameObject _pfLeafBlue;
	public GameObject _pfLeafYellow;
	public GameObject _pfLeafLightBlue;
	public GameObject _pfLeafPink;
	public GameObject _pfLeafWhite;

	public float _leafEndTime;

	float _timeStart;
	float _timeLeaf;

	int _indexLeafColor;
	
	void Start ()
	{
		_timeStart = Time.time;
		_timeLeaf = Time.time;
		
		_indexLeafColor = 0;
	}


	void Update ()
	{
		// リーフ

		if( Time.time - _timeStart < _leafEndTime ){
			float nSpan = Time.time - _timeLeaf;

			if( nSpan >= LEAF_TIME ){
				GameObject obj;

				// The default label also maps any out-of-range index to white, so obj is always
				// assigned.
				switch( _indexLeafColor ){
				default:
				case 0:
					obj = _pfLeafWhite;
					break;

				case 1:
					obj = _pfLeafYellow;
					break;

				case 2:
					obj = _pfLeafGreen;
					break;

				case 3:
					obj = _pfLeafLightBlue;
					break;

				case 4:
					obj = _pfLeafBlue;
					break;

				case 5:
					obj = _pfLeafPink;
					break;

				case 6:
					obj = _pfLeafRed;
					break;
				}

				Instantiate(obj);

				_indexLeafColor++;
				if( _indexLeafColor >= LEAF_COLOR_NUM ){
					_indexLeafColor = 0;
				}

				// Carries the overshoot into the next interval. E.g. a span of 0.09 leaves 0.02
				// already counted, so the average spawn rate holds despite uneven frame times.
				_timeLeaf = Time.time - (nSpan - LEAF_TIME);
			}
		}
	
		// 画面タッチでロードへ戻る

		if( _clsAnimeFlg_End.flgOn && _btnScreen.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN ){
			SceneManager.LoadScene("Menu_Load");
		}
	}
}
