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
public class GM_EnemyList_St01 : GM_EnemyList
{
	//========================================
    // ● ステージ設定
	//========================================
    private readonly object[,] STAGE_SETTING =
	{
		{ COMMAND.START, 0, 0, 0 },	//データ開始

		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_03, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_03, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.MUSHROOM_00, -1.5f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.MUSHROOM_00, 1.5f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		//ヘビ
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.SNAKE_00_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SNAKE_00_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_03, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 2, 0, 0 },//最後のループ
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		//キノコ
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.MUSHROOM_00_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.MUSHROOM_00_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 2, 0, 0 },//最後のループ
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		//ゴースト
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.GHOST_00_04, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_06, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.GHOST_00_05, 0, 0, },		//ブロック配置１
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 3, 0, 0 },//最後のループ
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

        //ミニスラ→スラスペ
		{ COMMAND.BLOCK, BLOCK.BIG_SLIME_00_02, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 2.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.BIG_SLIME_00_03, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 2.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.SLIME_SP, 0.0f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },  //指定時間待つ

		//画面全体を確認するための湧き
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SLIME_00_05, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.SNAKE_00_04, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.MUSHROOM_00_05, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.GHOST_00_04, 0, 0, },		//ブロック配置
		{ COMMAND.LOOP1_END, 4, 0, 0 },//最後のループ

        //---
        //ウエイト
		{ COMMAND.WAIT_CLEAR, 0, 0, 0 },

		//次ステージの警告
		{ COMMAND.WAIT_WARNING, 0, 0, 0 },

        //ボス
		{ COMMAND.E_BOSS, ENEMY.BOSS_SERPENT_00, 0.0f, 7.0f }, //ボス配置

        //ウエイト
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
		_stage = STAGE_SETTING;
	}
};
