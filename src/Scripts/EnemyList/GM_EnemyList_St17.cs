/*
 * Defines a stage script: after a 1f wait comes a loop of two random blocks separated by 0.7f
 * waits, then a boss, and init hands the table to _stage.
 */
using UnityEngine;

public class GM_EnemyList_St17 : GM_EnemyList {
	readonly private object[,] STAGE_SETTING = new object[,] {
		{ COMMAND.START			, 0		, 0	, 0		},
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		
		{ COMMAND.LOOP1_START	, 0		, 0	, 0		},
		{ COMMAND.WAIT			, 0.7f	, 0	, 0		},
		{ COMMAND.BLOCK			, BLOCK.RND_ST17_03		, 0	, 0		},
		{ COMMAND.WAIT			, 0.7f	, 0	, 0		},
		{ COMMAND.BLOCK			, BLOCK.RND_ST17_04		, 0	, 0		},
		{ COMMAND.LOOP1_END		, 50	, 0	, 0		},
		
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		{ COMMAND.WAIT_WARNING	, 0		, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_CRYSTAL_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.END			, 0		, 0	, 0		}
	};
	
	
	public override void init ()
	{
		// _stage receives the same array, not a copy.
		_stage = STAGE_SETTING;
	}
}
