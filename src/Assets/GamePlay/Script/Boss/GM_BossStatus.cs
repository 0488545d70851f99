/*
 * Shows a boss HP gauge by scaling the bar's x to hp over the max given to init, e.g. 30 of 120
 * gives 0.25; init must run before update.
 */
using UnityEngine;

public class GM_BossStatus : MonoBehaviour {

	public GameObject _objGaugeHP;
	public GameObject _objGaugeHP_Gauge;
	
	float _maxHp;

	void Awake()
	{
	}

	public void init( float hp )
	{
		_objGaugeHP.SetActive( true );

		_maxHp = hp;
		
		update( hp );
	}

	public void update( float hp )
	{
		float gauge = hp / _maxHp;

		_objGaugeHP_Gauge.transform.localScale = new Vector3( gauge, 1.0f, 1.0f );
	}

	public void end()
	{
		_objGaugeHP.SetActive( false );
	}
}
