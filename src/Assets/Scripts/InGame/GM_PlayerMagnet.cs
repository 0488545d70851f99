/*
 * Circle trigger around the player whose radius comes from the magnet level. Items tagged as money
 * or power-up that enter it are told to home in with a fixed acceleration and speed, and are
 * released when they leave. delete shrinks and disables the collider, then tells the item manager
 * to end magnet on every item.
 */
using UnityEngine;

public class GM_PlayerMagnet : CMN_ObjectBase
{
	private const float MAGNET_ACCEL = 0.005f;
	private const float MAGNET_SPEED = 0.15f;

	private readonly float[] LEVELUP_MAGNET = new float[] { 0.3f, 0.6f, 0.9f, 1.2f, 1.5f, 1.8f, 2.1f, 2.4f, 2.7f, 3.0f };

	private int _levelMagnet;



	private void Awake()
	{

	}

	public void init( int levelMagnet )
	{
		_levelMagnet = levelMagnet;

		// Level 0 gives a radius of 0.3 and level 9 gives 3.0; levels outside 0 to 9 throw
		// IndexOutOfRangeException.
		GetComponent<CircleCollider2D>().radius = LEVELUP_MAGNET[ _levelMagnet ];
	}


	public void delete()
	{
		GetComponent<CircleCollider2D>().radius = 0f;
		GetComponent<CircleCollider2D>().enabled = false;
		// The item manager is looked up by the object name "objItem" on every call.
		GameObject.Find( "objItem" ).GetComponent<GM_ItemManager>().endMagnet_PlayerDead();
	}


	private void OnTriggerEnter2D( Collider2D col ) 
	{
		if ( col.gameObject.tag == "Item_Money" || col.gameObject.tag == "Item_PowerUp" )
		{
			GM_Item item = col.gameObject.GetComponent<GM_Item>();
			item.setMagnet( MAGNET_ACCEL, MAGNET_SPEED );
		}
	}


	private void OnTriggerExit2D( Collider2D col ) 
	{
		if ( col.gameObject.tag == "Item_Money" || col.gameObject.tag == "Item_PowerUp" )
		{
			GM_Item item = col.gameObject.GetComponent<GM_Item>();
			item.endMagnet();
		}
	}
}
