/*
 * Builds one stage script as a fixed table of rows, each with a COMMAND in the first column and up
 * to three arguments after it, and stores it in the inherited _stage field when init runs. The
 * script goes from START through a loop of scorpion and snake spawns mixed with SLIME and SNAKE
 * blocks, then ghost blocks alternating with single STRONG_GHOST_01 spawns, then a loop of slime
 * and worm waves, then a SLIME_SP sequence, then a loop alternating two RND_ST06 blocks. It closes
 * with WAIT_CLEAR, WAIT_WARNING, the BOSS_SPIRIT_00 spawn, another WAIT_CLEAR and END.
 */
using UnityEngine;

/// <summary>
/// Subclass of GM_EnemyList whose only own state is STAGE_SETTING; _stage is a member of the base
/// class.
/// </summary>
public class GM_EnemyList_St06 : GM_EnemyList {

    /// <summary>
    /// Rows hold boxed values of mixed type: COMMAND, ENEMY and BLOCK enum values, float values (f
    /// suffix) on WAIT and spawn rows, and plain ints on LOOP1_END rows (2, 2 and 15 here). A boxed
    /// value unboxes only to its exact type, so keep each literal's type when editing. The size 219
    /// / 3 is the constant 73, and C# rejects an initializer whose row count differs, so adding or
    /// removing a row means changing that expression. E_ZAKO and E_BOSS rows carry a value from
    /// -3.5 to 3.5 and then 7f.
    /// </summary>
    private readonly object[,] STAGE_SETTING = new object[219 / 3, 4] 
    {   { COMMAND.START    , 0  , 0, 0 },     //0

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  0f   , 7f    },      //C,3
        { COMMAND.E_ZAKO , ENEMY.SNAKE_02  ,  -2.5f   , 7f    },     //C,3
        { COMMAND.E_ZAKO , ENEMY.SNAKE_02  ,  2.5f   , 7f    },      //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SLIME_02_05 , 0, 0 },             //11,2

        { COMMAND.WAIT       , 3f  , 0, 0 },   //1
		
        { COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  -3.5f   ,7f     },    //C,3
        { COMMAND.E_ZAKO , ENEMY.SNAKE_02  ,  3.5f   , 7f     },        //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SNAKE_02_05 , 0, 0 },     //11,2

		{ COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SCORPION_01  ,  3.5f   , 7f    },      //C,3
        { COMMAND.E_ZAKO , ENEMY.SNAKE_02  ,  -3.5f   , 7f    },      //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.SLIME_02_05 , 0, 0 },     //11,2
		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.LOOP1_END,    2   , 0, 0 }, //L,1,1


		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.GHOST_02_05 , 0, 0 },     //11,2

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.STRONG_GHOST_01  ,  0f   , 7f    },        //C,3

		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

		{ COMMAND.BLOCK      , BLOCK.GHOST_02_05 , 0, 0 },     //11,2

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.STRONG_GHOST_01  ,  3f   , 7f    },        //C,3
		
		{ COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.GHOST_02_05 , 0, 0 },     //11,2

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.STRONG_GHOST_01  ,  -3f   , 7f    },       //C,3
		{ COMMAND.WAIT       , 5f  , 0, 0 },   //1



        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.E_ZAKO , ENEMY.BIG_SLIME_02  ,  2.5f       , 7f    },        //C,3

        { COMMAND.E_ZAKO , ENEMY.SLIME_02  ,  0f   , 7f    },            //C,3
        { COMMAND.E_ZAKO , ENEMY.SLIME_02  ,  -1.5f   , 7f    },        //C,3
        { COMMAND.E_ZAKO , ENEMY.SLIME_02  ,  -3f   , 7f    },           //C,3

		{ COMMAND.WAIT       , 2.2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.WORM_02  ,  2.5f   , 7f    },            //C,3
		
		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SLIME_02_05 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.BIG_SLIME_02  ,  -2.5f     , 7f    },      //C,3

        { COMMAND.E_ZAKO , ENEMY.SLIME_02  ,  0f   , 7f    },            //C,3
        { COMMAND.E_ZAKO , ENEMY.SLIME_02  ,  1.5f   , 7f    },            //C,3
        { COMMAND.E_ZAKO , ENEMY.SLIME_02  ,  3f   , 7f    },            //C,3

		{ COMMAND.WAIT       , 2.2f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.WORM_02  ,  -2.5f   , 7f    },            //C,3

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1

        { COMMAND.BLOCK     , BLOCK.SLIME_02_05 , 0, 0 },     //11,2

        { COMMAND.WAIT       , 2f  , 0, 0 },   //1

        { COMMAND.LOOP1_END,    2   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT       , 2f  , 0, 0 },   //1


        { COMMAND.E_ZAKO , ENEMY.BIG_SLIME_02  ,  0f     , 7f    },        //C,3

		{ COMMAND.WAIT       , 2.1f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.SLIME_02_05 , 0, 0 },     //11,2
		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1

        { COMMAND.E_ZAKO , ENEMY.SLIME_SP  ,  0f   , 7f    },    //C,3
		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK     , BLOCK.SLIME_02_05 , 0, 0 },   //11,2

        { COMMAND.WAIT       , 3f  , 0, 0 },   //1

        { COMMAND.LOOP1_START    , 0  , 0, 0 },     //L,1,0

        { COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
		{ COMMAND.BLOCK      , BLOCK.RND_ST06_04 , 0, 0 },     //11,2
		{ COMMAND.WAIT       , 0.7f  , 0, 0 },   //1
        { COMMAND.BLOCK      , BLOCK.RND_ST06_05 , 0, 0 },     //11,2

        { COMMAND.LOOP1_END,   15   , 0, 0 }, //L,1,1

		{ COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.WAIT_WARNING ,   0   , 0, 0 },   //1

        { COMMAND.E_BOSS     , ENEMY.BOSS_SPIRIT_00, 0f      , 7f    },          //BOSS SET

        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1
        { COMMAND.END    ,   0   , 0, 0 }   //6,0

    };
	/// <summary>
	/// Field initializers run before the base constructor, so STAGE_SETTING is already built when
	/// base() runs; the body sets nothing.
	/// </summary>
	public GM_EnemyList_St06 () : base() {}

	/// <summary>
	/// This is the only place the class sets _stage, so the table cannot be reached through _stage
	/// before init is called.
	/// </summary>
	public override void init () {

        // Copies the array reference, not its rows: _stage and STAGE_SETTING share one array, and
        // readonly only stops the field from being reassigned, so an element changed through
        // _stage also changes here.
        _stage = STAGE_SETTING;

	}
}
