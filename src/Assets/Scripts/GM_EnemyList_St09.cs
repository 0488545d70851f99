/*
 * Builds a stage table of boss spawns only and stores it in the inherited _stage field when init
 * runs. Seven bosses each follow a WAIT 1f row and precede a WAIT_CLEAR row, and the last,
 * BOSS_KING_00, alone is preceded by WAIT_WARNING.
 */
using UnityEngine;

/// <summary>
/// Subclass of GM_EnemyList holding only STAGE_SETTING.
/// </summary>
public class GM_EnemyList_St09 : GM_EnemyList {

    /// <summary>
    /// 81 / 3 is 27: one START row, seven three-row boss groups and five closing rows; the
    /// dimension must change with any edit to the row count. No LOOP rows appear here.
    /// </summary>
    private readonly object[,] STAGE_SETTING = new object[81 / 3, 4] 
    {   { COMMAND.START    , 0  , 0, 0 },     //0

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
		{ COMMAND.E_BOSS     , ENEMY.BOSS_SERPENT_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
		{ COMMAND.E_BOSS     , ENEMY.BOSS_WOODTREE_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.E_BOSS     , ENEMY.BOSS_BAT_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.E_BOSS     , ENEMY.BOSS_GOLEM_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.E_BOSS     , ENEMY.BOSS_PRIEST_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.E_BOSS     , ENEMY.BOSS_SPIRIT_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.E_BOSS     , ENEMY.BOSS_CRYSTAL_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

		{ COMMAND.WAIT       , 1f  , 0, 0 },   //1
        { COMMAND.WAIT_WARNING ,   0   , 0, 0 },   //1

        { COMMAND.E_BOSS     , ENEMY.BOSS_KING_00, 0f      , 7f    },          //BOSS SET
        { COMMAND.WAIT_CLEAR ,   0   , 0, 0 },   //1

        { COMMAND.END    ,   0   , 0, 0 }   //6,0

    };
	/// <summary>
	/// STAGE_SETTING is already built by its initializer when base() runs.
	/// </summary>
	public GM_EnemyList_St09 () : base() {}

	/// <summary>
	/// The only place this class assigns _stage.
	/// </summary>
	public override void init () {

        // Shares the array reference with STAGE_SETTING.
        _stage = STAGE_SETTING;

	}
}
