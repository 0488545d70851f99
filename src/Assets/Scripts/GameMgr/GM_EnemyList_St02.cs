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
public class GM_EnemyList_St02 : GM_EnemyList
{
	//========================================
    // ● ステージ設定
	//========================================
    private readonly object[,] STAGE_SETTING =
	{
		{ COMMAND.START, 0, 0, 0 },	//データ開始

		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_03, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_04, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_03, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.MUSHROOM_00, -2.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.MUSHROOM_00, 2.0f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		//ゴースト
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.BLOCK, BLOCK.RND_ST02_04, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.GHOST_00, -2.5f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_03, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.GHOST_00, 2.5f, 7.0f }, //雑魚配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 3, 0, 0 },//最後のループ
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		//ヘビ
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.E_ZAKO, ENEMY.SNAKE_00, -3.0f, 7.0f }, //雑魚配置
		{ COMMAND.E_ZAKO, ENEMY.SNAKE_00, 3.0f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 0.5f, 0, 0 },	//指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_04, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 1.0f, 0, 0 },	//指定時間待つ
		{ COMMAND.LOOP1_END, 4, 0, 0 },//最後のループ
		{ COMMAND.WAIT, 3.0f, 0, 0 },	//指定時間待つ

		{ COMMAND.E_ZAKO, ENEMY.WORM_00, 0.0f, 7.0f }, //どくどくうーむ
		{ COMMAND.WAIT, 4.0f, 0, 0 },	//指定時間待つ

        //ミニスラ→スラスペ
		{ COMMAND.E_ZAKO, ENEMY.BIG_SLIME_00, 0.0f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 2.1f, 0, 0 },   //指定時間待つ
		{ COMMAND.E_ZAKO, ENEMY.SLIME_SP, 0.0f, 7.0f },  //雑魚配置
		{ COMMAND.WAIT, 2.0f, 0, 0 },  //指定時間待つ

		//画面全体を確認するための湧き
		{ COMMAND.LOOP1_START, 0, 0, 0 },   //ループ開始
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_03, 0, 0, },		//ブロック配置
		{ COMMAND.WAIT, 0.7f, 0, 0 },  //指定時間待つ
		{ COMMAND.BLOCK, BLOCK.RND_ST02_04, 0, 0, },		//ブロック配置
		{ COMMAND.LOOP1_END, 20, 0, 0 },//最後のループ

        //---
        //ウエイト
		{ COMMAND.WAIT_CLEAR, 0, 0, 0 },

		//次ステージの警告
		{ COMMAND.WAIT_WARNING, 0, 0, 0 },

        //ボス
		{ COMMAND.E_BOSS, ENEMY.BOSS_WOODTREE_00, 0.0f, 7.0f }, //ボス配置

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
