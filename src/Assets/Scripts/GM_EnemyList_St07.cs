/*
 * Builds another stage script as a table of command rows and stores it in the inherited _stage
 * field when init runs. After START it places two GHOST_02_04 blocks, then mixes single
 * STRONG_GHOST, SCORPION, FLOWER and DEVIL spawns with BAT and SLIME blocks. Next comes a loop of
 * SKELETON_02 and BAT_02 spawns, a BIG_SLIME_02 spawn followed by a BIG_SLIME_02_02 block and
 * SLIME_SP, and a loop alternating RND_ST07_03 and RND_ST07_04. It ends with WAIT_CLEAR,
 * WAIT_WARNING, the BOSS_CRYSTAL_00 spawn, WAIT_CLEAR and END.
 */
using UnityEngine;

/// <summary>
/// Subclass of GM_EnemyList holding only its STAGE_SETTING table; _stage is a member of the base
/// class.
/// </summary>
public class GM_EnemyList_St07 : GM_EnemyList {

    /// <summary>
    /// 204 / 3 is the constant 68, and that must equal the number of initializer rows or the file
    /// will not compile, so edit the expression whenever a row is added or removed. Keep WAIT and
    /// position values as float literals and LOOP1_END counts (5 and 15) as ints, since each boxed
    /// value unboxes only to its own type. The two scorpion-and-flower groups mirror each other:
    /// -2.3, 0, 2.3 in the first and 2.3, 0, -2.3 in the second.
    /// </summary>
    private readonly object[,] STAGE_SETTING = new object[204 / 3, 4] 
    {   { COMMAND.START    , 0  , 0, 0 },     //0

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.GHOST_02_04 , 0, 0 },             //11,2

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.GHOST_02_04 , 0, 0 },             //11,2

		{ COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.STRONG_GHOST_02  ,  0f   , 7f    },           //C,3

		{ COMMAND.WAIT       , 1.5f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.BAT_02_05 , 0, 0 },     //11,2

		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SLIME_02_04 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.STRONG_GHOST_01  ,  -2f   , 7f    },           //C,3
        { COMMAND.E_ZAKO , ENEMY.STRONG_GHOST_01  ,  2f   , 7f    },           //C,3

		{ COMMAND.WAIT       , 1.5f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.BAT_02_05 , 0, 0 },     //11,2

		{ COMMAND.WAIT       , 4f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.BAT_02_04 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SLIME_02_04 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 1.5f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  -2.3f   , 7f    },          //C,3
		{ COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  0f   , 7f    },              //C,3
		{ COMMAND.E_ZAKO , ENEMY.FLOWER_02  ,  2.3f   , 7f    },                //C,3
		
		{ COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.DEVIL_01 ,  -1f   , 7f    },         //C,3
		
		{ COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SLIME_02_04 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 1.5f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  2.3f   , 7f    },          //C,3
		{ COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  0f   , 7f    },              //C,3
		{ COMMAND.E_ZAKO , ENEMY.FLOWER_02  ,  -2.3f   , 7f    },                //C,3
		
		{ COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.DEVIL_01 ,  1f   , 7f    },                //C,3

        { COMMAND.WAIT       , 5f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.E_ZAKO , ENEMY.SKELETON_02  ,  -2.3f    , 7f    },              //C,3
        { COMMAND.E_ZAKO , ENEMY.BAT_02  ,  2.7f    , 7f    },         //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SKELETON_02  ,  0f   , 7f    },          //C,3
        { COMMAND.E_ZAKO , ENEMY.BAT_02  ,  -2.7f    , 7f    },         //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SKELETON_02  ,  2.3f   , 7f    },          //C,3
        { COMMAND.E_ZAKO , ENEMY.BAT_02  ,  0f   , 7f    },          //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SKELETON_02  ,  0f   , 7f    },          //C,3
        { COMMAND.E_ZAKO , ENEMY.BAT_02  ,  -2.7f    , 7f    },         //C,3
        { COMMAND.E_ZAKO , ENEMY.BAT_02  ,  2.7f    , 7f    },         //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.LOOP1_END,    5   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1


        { COMMAND.E_ZAKO , ENEMY.BIG_SLIME_02  ,  0f     , 7f    },        //C,3

		{ COMMAND.WAIT       , 2.1f  , 0, 0 },   //1
        { COMMAND.BLOCK      , BLOCK.BIG_SLIME_02_02 , 0, 0 },     //11,2
		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SLIME_SP  ,  0f   , 7f    },    //C,3

        { COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK      , BLOCK.RND_ST07_03 , 0, 0 },     //11,2
		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK      , BLOCK.RND_ST07_04 , 0, 0 },     //11,2

        { COMMAND.LOOP1_END,   15   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.WAIT_WARNING ,   0   , 0, 0 },   //1

        { COMMAND.E_BOSS     , ENEMY.BOSS_CRYSTAL_00, 0f      , 7f    },          //BOSS SET

        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.END    ,   0   , 0, 0 }   //6,0

    };
	/// <summary>
	/// STAGE_SETTING is filled by its field initializer before base() runs; the constructor body
	/// adds nothing.
	/// </summary>
	public GM_EnemyList_St07 () : base() {}

	/// <summary>
	/// Only this method assigns _stage in this class, so the table is not reachable through _stage
	/// before init is called.
	/// </summary>
	public override void init () {

        // Shares the array rather than copying it, so _stage and STAGE_SETTING point at the same
        // rows.
        _stage = STAGE_SETTING;

	}
}
