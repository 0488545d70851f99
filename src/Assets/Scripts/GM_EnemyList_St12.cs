/*
 * Builds a short stage table: after START and one wait, a loop alternating RND_ST12_03 and
 * RND_ST12_04 blocks, then the BOSS_WOODTREE_10 spawn, stored into _stage by init.
 */
using UnityEngine;

public class GM_EnemyList_St12 : GM_EnemyList {

    /// <summary>
    /// 39 / 3 is 13, exactly the row count; LOOP1_END keeps its count, 50, as an int.
    /// </summary>
    private readonly object[,] STAGE_SETTING = new object[39 / 3, 4] 
    {   { COMMAND.START    , 0  , 0, 0 },     //0

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.RND_ST12_03 , 0, 0 },             //11,2

		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.RND_ST12_04 , 0, 0 },             //11,2

        { COMMAND.LOOP1_END,   50   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.WAIT_WARNING ,   0   , 0, 0 },   //1

        { COMMAND.E_BOSS     , ENEMY.BOSS_WOODTREE_10, 0f      , 7f    },          //BOSS SET

        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.END    ,   0   , 0, 0 }   //6,0

    };
	/// <summary>
	/// Field initializer fills STAGE_SETTING before base() runs.
	/// </summary>
	public GM_EnemyList_St12 () : base() {}

	public override void init () {

        // Shares the array with _stage rather than copying it.
        _stage = STAGE_SETTING;

	}
}
