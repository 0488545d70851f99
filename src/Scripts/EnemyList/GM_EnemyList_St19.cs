/*
 * Scripts a boss-rush stage as command rows with no loop or blocks: seven bosses, each after a 1f
 * wait and each followed by a clear wait, then a 1f wait and a warning wait before the king boss.
 * init hands the table to the base class through _stage.
 */
using UnityEngine;

public class GM_EnemyList_St19 : GM_EnemyList {
	/// <summary>
	/// A WAIT_CLEAR row follows each E_BOSS row, so bosses come one at a time in row order. Every
	/// boss row carries 0f and 7f, and cells mix boxed float and int values, so keep the f
	/// suffixes.
	/// </summary>
	readonly private object[,] STAGE_SETTING = new object[,] {
		{ COMMAND.START			, 0		, 0	, 0		},
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		
		{ COMMAND.E_BOSS		, ENEMY.BOSS_SERPENT_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_WOODTREE_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_BAT_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_GOLEM_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_PRIEST_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_SPIRIT_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.E_BOSS		, ENEMY.BOSS_CRYSTAL_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.WAIT			, 1f	, 0	, 0		},
		{ COMMAND.WAIT_WARNING	, 0		, 0	, 0		},
		
		{ COMMAND.E_BOSS		, ENEMY.BOSS_KING_10		,	0f	,	7f	},
		{ COMMAND.WAIT_CLEAR	, 0		, 0	, 0		},
		
		{ COMMAND.END			, 0		, 0	, 0		}
	};
	
	
	public override void init ()
	{
		_stage = STAGE_SETTING;
	}
}
