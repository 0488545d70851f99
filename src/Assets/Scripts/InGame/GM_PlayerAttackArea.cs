/*
 * Relays trigger contacts for a player attack: enemy and enemy-attack contacts are sorted by tag
 * and passed to the GM_PlayerAttack on the parent object, which decides what happens.
 */
using UnityEngine;

public class GM_PlayerAttackArea : CMN_ObjectBase
{
	private void OnTriggerEnter2D( Collider2D col ) 
	{
		if ( col.gameObject.tag == "Enemy" )
		{
			GM_Enemy enemy = col.gameObject.GetComponent<GM_Enemy>();
			transform.parent.GetComponent<GM_PlayerAttack>().onTriggerEnter_Enemy( enemy );
		}
		else if ( col.gameObject.tag == "Enemy_Attack" )
		{
			GM_EnemyAttack attack = col.gameObject.GetComponent<GM_EnemyAttack>();
			transform.parent.GetComponent<GM_PlayerAttack>().onTriggerEnter_EnemyAttack( attack );
		}
	}
}
