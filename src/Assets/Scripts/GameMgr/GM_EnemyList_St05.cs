using UnityEngine;

//定数
using COMMAND = GM_EnemyList.COMMAND;       // コマンド
using BLOCK = GM_EnemyList.BLOCK;           // ブロック名
using ENEMY = GM_EnemyList.ENEMY;           // 敵名

//==============================================================================
/*!
 *@brief        データクラス
 */
//==============================================================================
public class GM_EnemyList_St05 : GM_EnemyList
{
	//========================================
    // ● ステージ設定
	//========================================
    private readonly object[,] STAGE_SETTING =
	{
		{ COMMAND.START, 0, 0, 0 },	//データ開始
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ

		{ COMMAND.E_ZAKO, ENEMY.BAT_01, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, 2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, 2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.BAT_01, 2.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 5.0f, 0, 0 },	//指定時間待つ

		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.GHOST_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.GHOST_01_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
        { COMMAND.E_ZAKO, ENEMY.SKELETON_01, 2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.GHOST_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.GHOST_01_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.SKELETON_01, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 3, 0, 0 },//最後のループ
		{ COMMAND.WAIT, 2.5f, 0, 0 },	//指定時間待つ

		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.BAT_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.STRONG_GHOST_01, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.FLOWER_01, 2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.SKELETON_01, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.BAT_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.STRONG_GHOST_01, 2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.FLOWER_01, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.SKELETON_01, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 2, 0, 0 },//最後のループ

		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.SLIME_01_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_01_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 3, 0, 0 },//最後のループ

		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, -2.4f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, 2.4f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, -2.4f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, 0.0f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.DEVIL_00, 2.4f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		{ COMMAND.E_ZAKO, ENEMY.BIG_SLIME_01, 0.0f, 7.0f }, //ミニスラ
		{ COMMAND.WAIT, 2.4f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.BIG_SLIME_01_02, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 2.1f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.SLIME_SP, 0.0f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },  //指定時間待つ

		//画面全体を確認するための湧き
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST05_03, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST05_04, 0, 0, },		//ブロック配置
		{ COMMAND.LOOP1_END, 15, 0, 0 },//最後のループ
		
		//次のファンファーレ鳴らす用
		{ COMMAND.WAIT_CLEAR, 0, 0, 0 },

		//次ステージの警告をならす用
		{ COMMAND.WAIT_WARNING, 0, 0, 0 },
		
		//僧侶
		{ COMMAND.E_BOSS, ENEMY.BOSS_PRIEST_00, 0.0f, 7.0f }, //ボス配置

		//ボス戦始まるまで待ち
		{ COMMAND.WAIT_CLEAR, 0, 0, 0 },

		//終了
		{ COMMAND.END, 0, 0, 0 },
	};
	
    //==============================================================================
    /*!
     *@brief        初期化
     *@param[in]    
     *@retval   
     */
    //==============================================================================
    public override void init()
	{
		// _stage takes the reference to this array, not a copy, so changes made through _stage
		// reach STAGE_SETTING of this instance; readonly guards only the field, not the cells.
		// Rows must stay four cells wide for the rectangular initializer, and times and positions
		// keep the f suffix so they are boxed as float like the rest of the table. START opens the
		// table, END closes it, and each LOOP1_START is closed before the next one opens. Worked
		// per-pass wait times: the ghost and skeleton loop is six 0.5 s waits, 3.0 s with count 3.
		// The mixed loop is four 1.0 s and six 2.0 s waits, 16.0 s with count 2. The slime loop is
		// 2.0 s with count 3, and the spawn loop is 1.4 s with count 15. The six DEVIL_00 rows
		// that follow span 1 + 1 + 1 + 1 + 1 + 3 = 8.0 s of waits, cycling x through -2.4, 0.0 and
		// 2.4 at y 7.0.
		_stage = STAGE_SETTING;
	}
};
