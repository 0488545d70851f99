/*
 * Builds a stage script whose table, stored in the inherited _stage field by init, opens with
 * BIG_SLIME_03_03 and SLIME_03_05 blocks. Next come a loop of three DEVIL_02 spawns, single
 * STRONG_GHOST_03, FLOWER_02 and BIG_SLIME_03 spawns, a SLIME_SP sequence, and a loop alternating
 * RND_ST08_04 and RND_ST08_05 blocks. It finishes with the BOSS_PRINCE_00 spawn framed by
 * WAIT_CLEAR and WAIT_WARNING rows.
 */
using UnityEngine;

/// <summary>
/// Subclass of GM_EnemyList; its own state is the STAGE_SETTING table.
/// </summary>
public class GM_EnemyList_St08 : GM_EnemyList {

    /// <summary>
    /// 108 / 3 evaluates to 36 and must match the row count exactly. LOOP1_END rows hold the int
    /// counts 4 and 30, while WAIT rows hold floats, so keep each literal's type.
    /// </summary>
    private readonly object[,] STAGE_SETTING = new object[108 / 3, 4] 
    {   { COMMAND.START    , 0  , 0, 0 },     //0

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK      , BLOCK.BIG_SLIME_03_03 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 2.5f  , 0, 0 },   //1

        { COMMAND.BLOCK      , BLOCK.SLIME_03_05 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

		{ COMMAND.E_ZAKO , ENEMY.DEVIL_02  ,  2.4f   , 7f    },

		{ COMMAND.WAIT       , 0.6f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.DEVIL_02  ,  0f   , 7f    },           //C,3

		{ COMMAND.WAIT       , 0.6f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.DEVIL_02  , -2.4f   , 7f    },                  //C,3
		
		{ COMMAND.WAIT       , 0.6f  , 0, 0 },   //1

        { COMMAND.LOOP1_END,    4   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.E_ZAKO ,      ENEMY.STRONG_GHOST_03  , 0f   , 7f    }, //C,3

		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.FLOWER_02  ,  -2.5f   , 7f    },                //C,3
        { COMMAND.E_ZAKO , ENEMY.FLOWER_02  ,  2.5f   , 7f    },                //C,3

        { COMMAND.E_ZAKO , ENEMY.BIG_SLIME_03  ,  0f   , 7f    },          //C,3

        { COMMAND.WAIT       , 2.1f  , 0, 0 },   //1
        { COMMAND.BLOCK      , BLOCK.SLIME_03_05 , 0, 0 },     //11,2
		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SLIME_SP  ,  0f   , 7f    },    //C,3

		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.RND_ST08_04 , 0, 0 },             //11,2

		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.RND_ST08_05 , 0, 0 },             //11,2

        { COMMAND.LOOP1_END,   30   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.WAIT_WARNING ,   0   , 0, 0 },   //1

        { COMMAND.E_BOSS     , ENEMY.BOSS_PRINCE_00, 0f      , 7f    },          //BOSS SET

        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.END    ,   0   , 0, 0 }   //6,0

    };
	/// <summary>
	/// STAGE_SETTING is built by its initializer before base() runs.
	/// </summary>
	public GM_EnemyList_St08 () : base() {}

	/// <summary>
	/// The only place this class assigns _stage.
	/// </summary>
	public override void init () {

        // Assigns the same array reference, so _stage and STAGE_SETTING share their rows.
        _stage = STAGE_SETTING;

	}
}
