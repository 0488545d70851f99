/*
 * Spawns pickup prefabs chosen by kind, keeps every spawned item in one list, and on each update
 * call moves all of them by one scaled step, destroying those whose item component reports it
 * should be deleted. endMagnet_PlayerDead passes a stop-magnet signal to every live item. Awake
 * creates the list, so it must run before addItem or update is called.
 */
using System.Collections;
using UnityEngine;

public class GM_ItemManager : MonoBehaviour
{
    public enum KIND
    {
        POWERUP,
        NONE,
        MONEY_0001,
        MONEY_0005,
        MONEY_0010,
        MONEY_0050,
        MONEY_0100,
        MONEY_0500,

    }

	public GameObject _pfPowerUp;
	public GameObject _pfMoney0001;
	public GameObject _pfMoney0005;
	public GameObject _pfMoney0010;
	public GameObject _pfMoney0050;
	public GameObject _pfMoney0100;
	public GameObject _pfMoney0500;

	private ArrayList _listItem;



	private void Awake()
	{
		_listItem = new ArrayList();
	}


	public void update( float move, int speed )
	{
        float movement = move * speed;
        // Walks the list backwards so that RemoveAt(i) never shifts an item that has not been
        // visited yet.
        for ( int i = _listItem.Count - 1; i >= 0; i-- )
		{
			GameObject obj = (GameObject)_listItem[i];
			GM_Item cls = obj.GetComponent<GM_Item>();
			cls.update( movement );
			if ( cls.checkDelete() )
			{
				_listItem.RemoveAt( i );
				Destroy( obj );
			}
		}
	}


	public void addItem( KIND kind, float x, float y, float areaX, float areaY, bool flgRandom )
	{
		GameObject obj;
		switch ( kind )
		{
			// NONE, MONEY_0001 and any unlisted value all fall to the default branch and spawn the
			// 1-money prefab.
			default					: obj = _pfMoney0001; break;
			case KIND.MONEY_0005	: obj = _pfMoney0005; break;
			case KIND.MONEY_0010	: obj = _pfMoney0010; break;
			case KIND.MONEY_0050	: obj = _pfMoney0050; break;
			case KIND.MONEY_0100	: obj = _pfMoney0100; break;
			case KIND.MONEY_0500	: obj = _pfMoney0500; break;
			case KIND.POWERUP		: obj = _pfPowerUp; break;
		}
		float _x = x;
		float _y = y;
		if ( flgRandom == true )
		{
			_x += Random.Range( -areaX, areaX );
			// Scatter is sideways both ways but only upward: with y = 2 and areaY = 1, the spawn
			// height lies between 2 and 3.
			_y += Random.Range( 0f, areaY );
		}
		GameObject get = Instantiate( obj );
		get.transform.parent = this.transform;
		get.GetComponent<GM_Item>().init( _x, _y );
		_listItem.Add( get );
	}


	public void endMagnet_PlayerDead()
	{
		for ( int i = 0; i < _listItem.Count; i++ )
		{
			GameObject obj = (GameObject)_listItem[i];
			GM_Item cls = obj.GetComponent<GM_Item>();
			cls.endMagnet_PlayerDead();
		}
	}
}
