/*
 * Scripts the tutorial as five slime waves, each made of E_ZAKO rows and closed by a clear wait
 * and a STOP row, with no WAIT rows or boss. init hands the table to the base class through
 * _stage.
 */
using UnityEngine;

public class GM_EnemyList_Tutorial : GM_EnemyList {
	/// <summary>
	/// Each E_ZAKO row holds an enemy and two floats. Within a wave the 2.5f and -2.5f rows mirror
	/// each other around 0f, and the last wave adds a mirrored pair at 4f, giving five enemies
	/// instead of three.
	/// </summary>
	readonly private object[,] STAGE_SETTING = new object[,] {
		{ COMMAND.START			, 0		, 0	, 0		},

		{ COMMAND.E_ZAKO		, ENEMY.SLIME_00	, 0f	, 2f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_00	, 2.5f	, 0f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_00	, -2.5f	, 0f},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		{ COMMAND.STOP			, 0		, 0	, 0		},

		{ COMMAND.E_ZAKO		, ENEMY.SLIME_01	, 0f	, 2f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_01	, 2.5f	, 0f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_01	, -2.5f	, 0f},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		{ COMMAND.STOP			, 0		, 0	, 0		},

		{ COMMAND.E_ZAKO		, ENEMY.SLIME_02	, 0f	, 4.4f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_02	, 2.5f	, 4.4f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_02	, -2.5f	, 4.4f},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		{ COMMAND.STOP			, 0		, 0	, 0		},

		{ COMMAND.E_ZAKO		, ENEMY.SLIME_01	, 0f	, 4.4f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_01	, 2.5f	, 4.4f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_01	, -2.5f	, 4.4f},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		{ COMMAND.STOP			, 0		, 0	, 0		},

		{ COMMAND.E_ZAKO		, ENEMY.SLIME_03	, 0f	, 2f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_03	, 2.5f	, 0f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_03	, -2.5f	, 0f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_03	, 2.5f	, 4f},
		{ COMMAND.E_ZAKO		, ENEMY.SLIME_03	, -2.5f	, 4f},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		{ COMMAND.STOP			, 0		, 0	, 0		},

		{ COMMAND.END			, 0		, 0	, 0		}
	};
	
	
	public override void init ()
	{
		_stage = STAGE_SETTING;
	}
}
