/*
 * Defines the two vocabularies used to script enemy waves: COMMAND, the instruction set, and
 * BLOCK, the identifiers of prebuilt enemy data tables. It also provides two lookups over tables
 * held as members of the class. getRandomEnemy picks one ENEMY from a weighted table chosen by a
 * RANDOM id. getBlock maps a BLOCK id to its table and returns null for any value it does not
 * list. Both lookups read the tables and never write them, so they can be called in any order and
 * as often as needed without changing later results.
 */
using UnityEngine;


public partial class GM_EnemyList
{

	/// <summary>
	/// Members take consecutive integer values from 0, starting with START. Inserting a member
	/// anywhere but the end shifts the value of every member after it, which matters wherever these
	/// commands are stored or compared as integers.
	/// </summary>
	public enum COMMAND
	{
		START,
		WAIT,			//ウェイト
		WAIT_CLEAR,		//勇者が死ぬまで待つ
		WAIT_WARNING,	//画面を暗くして待つ
		E_ZAKO,			//敵キャラ出現（通常雑魚）
		E_ZAKO_RND,		//敵キャラ出現（通常雑魚）ランダム
		E_BOSS,			//敵キャラ出現（ボス）
		E_BOSS_RND,		//敵キャラ出現（ボス）ランダム
		END,			//終了
		BLOCK,			//ブロックデータ呼び出し
		LOOP1_START,	//ループ1開始
		LOOP2_START,	//ループ2開始
		LOOP1_END,		//ループ1終了
		LOOP2_END,		//ループ2終了
		STOP
	} 

	/// <summary>
	/// SLIME_00_03 is pinned to 0, and each later member takes the next integer in declaration
	/// order. For example, SLIME_00_04 is 1, and BIG_SLIME_00_02 is 13 because it follows the
	/// thirteen SLIME_0x members. Each member needs a matching case in getBlock, or that method
	/// returns null for it.
	/// </summary>
	public enum BLOCK
	{
		//-----------------------	ブロックデータ
		SLIME_00_03 = 0,
		SLIME_00_04,
		SLIME_00_05,
		SLIME_00_06,
		SLIME_01_04,
		SLIME_01_05,
		SLIME_01_06,
		SLIME_02_04,
		SLIME_02_05,
		SLIME_02_06,
		SLIME_03_04,
		SLIME_03_05,
		SLIME_03_06,

		BIG_SLIME_00_02,
		BIG_SLIME_00_03,
		BIG_SLIME_01_02,
		BIG_SLIME_01_03,
		BIG_SLIME_02_02,
		BIG_SLIME_02_03,
		BIG_SLIME_03_02,
		BIG_SLIME_03_03,

		MUSHROOM_00_04,
		MUSHROOM_00_05,

		SNAKE_00_04,
		SNAKE_00_05,
		SNAKE_01_04,
		SNAKE_01_05,
		SNAKE_02_04,
		SNAKE_02_05,

		BAT_00_04,
		BAT_00_05,
		BAT_01_04,
		BAT_01_05,
		BAT_02_04,
		BAT_02_05,
		BAT_03_04,
		BAT_03_05,

		GHOST_00_04,
		GHOST_00_05,
		GHOST_01_04,
		GHOST_01_05,
		GHOST_02_04,
		GHOST_02_05,
		GHOST_03_04,
		GHOST_03_05,

		FLOWER_00_03,


		/// <summary>
		/// From here to FLOWER_10_03, the members repeat the group above name for name, with the
		/// first number raised by ten. They are still separate members, and each one has its own
		/// case in getBlock.
		/// </summary>
		SLIME_10_03,
		SLIME_10_04,
		SLIME_10_05,
		SLIME_10_06,
		SLIME_11_04,
		SLIME_11_05,
		SLIME_11_06,
		SLIME_12_04,
		SLIME_12_05,
		SLIME_12_06,
		SLIME_13_04,
		SLIME_13_05,
		SLIME_13_06,

		BIG_SLIME_10_02,
		BIG_SLIME_10_03,
		BIG_SLIME_11_02,
		BIG_SLIME_11_03,
		BIG_SLIME_12_02,
		BIG_SLIME_12_03,
		BIG_SLIME_13_02,
		BIG_SLIME_13_03,

		MUSHROOM_10_04,
		MUSHROOM_10_05,

		SNAKE_10_04,
		SNAKE_10_05,
		SNAKE_11_04,
		SNAKE_11_05,
		SNAKE_12_04,
		SNAKE_12_05,

		BAT_10_04,
		BAT_10_05,
		BAT_11_04,
		BAT_11_05,
		BAT_12_04,
		BAT_12_05,
		BAT_13_04,
		BAT_13_05,

		GHOST_10_04,
		GHOST_10_05,
		GHOST_11_04,
		GHOST_11_05,
		GHOST_12_04,
		GHOST_12_05,
		GHOST_13_04,
		GHOST_13_05,

		FLOWER_10_03,

		//-----------------------	ランダム専用
		RND_ST02_03,
		RND_ST02_04,
		RND_ST03_03,
		RND_ST03_04,
		RND_ST04_04,
		RND_ST04_05,
		RND_ST05_03,
		RND_ST05_04,
		RND_ST06_04,
		RND_ST06_05,
		RND_ST07_03,
		RND_ST07_04,
		RND_ST08_04,
		RND_ST08_05,

		RND_ST11_04,
		RND_ST11_05,
		RND_ST12_03,
		RND_ST12_04,
		RND_ST13_03,
		RND_ST13_04,
		RND_ST14_04,
		RND_ST14_05,
		RND_ST15_03,
		RND_ST15_04,
		RND_ST16_04,
		RND_ST16_05,
		RND_ST17_03,
		RND_ST17_04,
		RND_ST18_04,
		RND_ST18_05,

		/// <summary>
		/// These endless-mode members are BLOCK ids, not RANDOM ids. Nothing in this file maps them
		/// to the RANDOM values that getRandomEnemy switches on.
		/// </summary>
		RND_ENDLESS_LV01A_04,
		RND_ENDLESS_LV01A_05,
		RND_ENDLESS_LV01B_04,
		RND_ENDLESS_LV01B_05,
		RND_ENDLESS_LV02_04,
		RND_ENDLESS_LV02_05,
		RND_ENDLESS_LV03_04,
		RND_ENDLESS_LV03_05,
		RND_ENDLESS_LV04_04,
		RND_ENDLESS_LV04_05,
		RND_ENDLESS_LV05_04,
		RND_ENDLESS_LV05_05,
		RND_ENDLESS_LV06_04,
		RND_ENDLESS_LV06_05,
		RND_ENDLESS_LV07_04,
		RND_ENDLESS_LV07_05,
		RND_ENDLESS_LV08_04,
		RND_ENDLESS_LV08_05,
		RND_ENDLESS_LV09_04,
		RND_ENDLESS_LV09_05,
		RND_ENDLESS_LV10_04,
		RND_ENDLESS_LV10_05,

		RND_ENDLESS_HEAVEN_LV01_04,
		RND_ENDLESS_HEAVEN_LV01_05,
		RND_ENDLESS_HEAVEN_LV02_04,
		RND_ENDLESS_HEAVEN_LV02_05,
		RND_ENDLESS_HEAVEN_LV03_04,
		RND_ENDLESS_HEAVEN_LV03_05,

		RND_ENDLESS_HELL_LV01_04,
		RND_ENDLESS_HELL_LV01_05,
		RND_ENDLESS_HELL_LV02_04,
		RND_ENDLESS_HELL_LV02_05,
		RND_ENDLESS_HELL_LV03_04,
		RND_ENDLESS_HELL_LV03_05,
		//-----------------------	終わり
	}
	
	/// <summary>
	/// Read-only accessor that hands back the _stage reference itself, not a copy. A caller cannot
	/// replace the array but can change its cells. Cells are typed object, so readers must cast
	/// each one to the type it actually holds.
	/// </summary>
	public object[,] stage {get{return _stage;}}

	/// <summary>
	/// Empty here; being virtual, it gives a derived class a hook to override.
	/// </summary>
	public virtual void init()
	{}

	//--------------------------------	敵キャラをランダムで取る
	public ENEMY getRandomEnemy(RANDOM randomID)
	{
		// Only the reference to one of the ratio tables is taken. The method only reads it, so
		// sharing the table does not alter it for later calls.
		object[,] roundEnemyRatio;			//参照コピー

		// The default label shares the ST02_00 branch, so any RANDOM value without a case below
		// falls back to RANDOM_ST02_00 instead of failing. This also guarantees roundEnemyRatio is
		// assigned before use.
		switch (randomID)
		{
			default:
			case RANDOM.ST02_00:
				roundEnemyRatio = RANDOM_ST02_00;
				break;
			case RANDOM.ST03_00:
				roundEnemyRatio = RANDOM_ST03_00;
				break;
			case RANDOM.ST04_00:
				roundEnemyRatio = RANDOM_ST04_00;
				break;
			case RANDOM.ST05_00:
				roundEnemyRatio = RANDOM_ST05_00;
				break;
			case RANDOM.ST06_00:
				roundEnemyRatio = RANDOM_ST06_00;
				break;
			case RANDOM.ST07_00:
				roundEnemyRatio = RANDOM_ST07_00;
				break;
			case RANDOM.ST08_00:
				roundEnemyRatio = RANDOM_ST08_00;
				break;

			case RANDOM.ST11_00:
				roundEnemyRatio = RANDOM_ST11_00;
				break;
			case RANDOM.ST12_00:
				roundEnemyRatio = RANDOM_ST12_00;
				break;
			case RANDOM.ST13_00:
				roundEnemyRatio = RANDOM_ST13_00;
				break;
			case RANDOM.ST14_00:
				roundEnemyRatio = RANDOM_ST14_00;
				break;
			case RANDOM.ST15_00:
				roundEnemyRatio = RANDOM_ST15_00;
				break;
			case RANDOM.ST16_00:
				roundEnemyRatio = RANDOM_ST16_00;
				break;
			case RANDOM.ST17_00:
				roundEnemyRatio = RANDOM_ST17_00;
				break;
			case RANDOM.ST18_00:
				roundEnemyRatio = RANDOM_ST18_00;
				break;

			case RANDOM.ENDLESS_LV01A:
				roundEnemyRatio = RANDOM_ENDLESS_LV01A;
				break;
			case RANDOM.ENDLESS_LV01B:
				roundEnemyRatio = RANDOM_ENDLESS_LV01B;
				break;
			case RANDOM.ENDLESS_LV02:
				roundEnemyRatio = RANDOM_ENDLESS_LV02;
				break;
			case RANDOM.ENDLESS_LV03:
				roundEnemyRatio = RANDOM_ENDLESS_LV03;
				break;
			case RANDOM.ENDLESS_LV04:
				roundEnemyRatio = RANDOM_ENDLESS_LV04;
				break;
			case RANDOM.ENDLESS_LV05:
				roundEnemyRatio = RANDOM_ENDLESS_LV05;
				break;
			case RANDOM.ENDLESS_LV06:
				roundEnemyRatio = RANDOM_ENDLESS_LV06;
				break;
			case RANDOM.ENDLESS_LV07:
				roundEnemyRatio = RANDOM_ENDLESS_LV07;
				break;
			case RANDOM.ENDLESS_LV08:
				roundEnemyRatio = RANDOM_ENDLESS_LV08;
				break;
			case RANDOM.ENDLESS_LV09:
				roundEnemyRatio = RANDOM_ENDLESS_LV09;
				break;
			case RANDOM.ENDLESS_LV10:
				roundEnemyRatio = RANDOM_ENDLESS_LV10;
				break;

			case RANDOM.ENDLESS_HEAVEN_LV01:
				roundEnemyRatio = RANDOM_ENDLESS_HEAVEN_LV01;
				break;
			case RANDOM.ENDLESS_HEAVEN_LV02:
				roundEnemyRatio = RANDOM_ENDLESS_HEAVEN_LV02;
				break;
			case RANDOM.ENDLESS_HEAVEN_LV03:
				roundEnemyRatio = RANDOM_ENDLESS_HEAVEN_LV03;
				break;

			case RANDOM.ENDLESS_HELL_LV01:
				roundEnemyRatio = RANDOM_ENDLESS_HELL_LV01;
				break;
			case RANDOM.ENDLESS_HELL_LV02:
				roundEnemyRatio = RANDOM_ENDLESS_HELL_LV02;
				break;
			case RANDOM.ENDLESS_HELL_LV03:
				roundEnemyRatio = RANDOM_ENDLESS_HELL_LV03;
				break;

			case RANDOM.ENDLESS_BOSS_NORMAL:
				roundEnemyRatio = RANDOM_ENDLESS_BOSS_NORMAL;
				break;

			case RANDOM.ENDLESS_BOSS_HEAVEN:
				roundEnemyRatio = RANDOM_ENDLESS_BOSS_HEAVEN;
				break;

			case RANDOM.ENDLESS_BOSS_HELL:
				roundEnemyRatio = RANDOM_ENDLESS_BOSS_HELL;
				break;

		}
		
		// Unity's float Random.Range includes both ends, so ratio can be exactly 1.0. If the
		// running total of weights stays below 1.0, that draw matches no row and ends on the
		// fallback row.
		float ratio = Random.Range(0.0f,1.0f);		//乱数
		float total = 0.0f;
		// Each row is one candidate: column 0 holds the enemy id and column 1 holds its weight.
		// num is the row count. With zero rows, num-1 is -1 and the next line throws
		// IndexOutOfRangeException.
		int num = roundEnemyRatio.GetLength(0);
		// The last row is preselected as the result for when no earlier row matches. Its weight
		// column is never read, because the loop below stops one row short of it. Column 0 is
		// unboxed as int and then cast to ENEMY, so it must hold a boxed int or an enum with an
		// int underlying type; a value of any other type throws InvalidCastException.
		ENEMY enemyID = (ENEMY)(int)roundEnemyRatio[num-1,0];		//最後は保険
		//------------------------------------------------	値のマッチング
		for (int i=0;i<num-1;i++)
		{
			// Weights accumulate into a running total, so each row owns the slice of [0,1) from
			// the previous total up to the new one. Column 1 is unboxed as float, so it must hold
			// a boxed float; a boxed double or int there throws InvalidCastException.
			total += (float)roundEnemyRatio[i,1];
			// The strict comparison gives each row the half-open range [previous total, total).
			// Example with rows A 0.5, B 0.3 and a final C: ratio 0.65 fails at 0.5 and passes at
			// 0.8, so B is chosen. Ratio 0.5 exactly also goes to B. Ratio 0.9 passes no row and
			// keeps C. A row with weight 0 adds nothing to the total, so it can never be chosen.
			if (ratio < total)
			{
				enemyID = (ENEMY)(int)roundEnemyRatio[i,0];
				break;
			}
		}
		//--------------------
		return enemyID;
	}
	
	
	/// <summary>
	/// Maps a block id to its table with no copy made here. Every member declared in BLOCK has a
	/// case below. Only an integer cast into BLOCK outside those members reaches the default and
	/// gets null, so a caller converting raw numbers to BLOCK must be ready for null.
	/// </summary>
	public object[,] getBlock(BLOCK blockID)
	{
		switch (blockID)
		{
			case BLOCK.SLIME_00_03:
				return BLOCK_SLIME_00_03;
			case BLOCK.SLIME_00_04:
				return BLOCK_SLIME_00_04;
			case BLOCK.SLIME_00_05:
				return BLOCK_SLIME_00_05;
			case BLOCK.SLIME_00_06:
				return BLOCK_SLIME_00_06;
			case BLOCK.SLIME_01_04:
				return BLOCK_SLIME_01_04;
			case BLOCK.SLIME_01_05:
				return BLOCK_SLIME_01_05;
			case BLOCK.SLIME_01_06:
				return BLOCK_SLIME_01_06;
			case BLOCK.SLIME_02_04:
				return BLOCK_SLIME_02_04;
			case BLOCK.SLIME_02_05:
				return BLOCK_SLIME_02_05;
			case BLOCK.SLIME_02_06:
				return BLOCK_SLIME_02_06;
			case BLOCK.SLIME_03_04:
				return BLOCK_SLIME_03_04;
			case BLOCK.SLIME_03_05:
				return BLOCK_SLIME_03_05;
			case BLOCK.SLIME_03_06:
				return BLOCK_SLIME_03_06;

			case BLOCK.BIG_SLIME_00_02:
				return BLOCK_BIG_SLIME_00_02;
			case BLOCK.BIG_SLIME_00_03:
				return BLOCK_BIG_SLIME_00_03;
			case BLOCK.BIG_SLIME_01_02:
				return BLOCK_BIG_SLIME_01_02;
			case BLOCK.BIG_SLIME_01_03:
				return BLOCK_BIG_SLIME_01_03;
			case BLOCK.BIG_SLIME_02_02:
				return BLOCK_BIG_SLIME_02_02;
			case BLOCK.BIG_SLIME_02_03:
				return BLOCK_BIG_SLIME_02_03;
			case BLOCK.BIG_SLIME_03_02:
				return BLOCK_BIG_SLIME_03_02;
			case BLOCK.BIG_SLIME_03_03:
				return BLOCK_BIG_SLIME_03_03;

			case BLOCK.MUSHROOM_00_04:
				return BLOCK_MUSHROOM_00_04;
			case BLOCK.MUSHROOM_00_05:
				return BLOCK_MUSHROOM_00_05;

			case BLOCK.SNAKE_00_04:
				return BLOCK_SNAKE_00_04;
			case BLOCK.SNAKE_00_05:
				return BLOCK_SNAKE_00_05;
			case BLOCK.SNAKE_01_04:
				return BLOCK_SNAKE_01_04;
			case BLOCK.SNAKE_01_05:
				return BLOCK_SNAKE_01_05;
			case BLOCK.SNAKE_02_04:
				return BLOCK_SNAKE_02_04;
			case BLOCK.SNAKE_02_05:
				return BLOCK_SNAKE_02_05;

			case BLOCK.BAT_00_04:
				return BLOCK_BAT_00_04;
			case BLOCK.BAT_00_05:
				return BLOCK_BAT_00_05;
			case BLOCK.BAT_01_04:
				return BLOCK_BAT_01_04;
			case BLOCK.BAT_01_05:
				return BLOCK_BAT_01_05;
			case BLOCK.BAT_02_04:
				return BLOCK_BAT_02_04;
			case BLOCK.BAT_02_05:
				return BLOCK_BAT_02_05;
			case BLOCK.BAT_03_04:
				return BLOCK_BAT_03_04;
			case BLOCK.BAT_03_05:
				return BLOCK_BAT_03_05;

			case BLOCK.GHOST_00_04:
				return BLOCK_GHOST_00_04;
			case BLOCK.GHOST_00_05:
				return BLOCK_GHOST_00_05;
			case BLOCK.GHOST_01_04:
				return BLOCK_GHOST_01_04;
			case BLOCK.GHOST_01_05:
				return BLOCK_GHOST_01_05;
			case BLOCK.GHOST_02_04:
				return BLOCK_GHOST_02_04;
			case BLOCK.GHOST_02_05:
				return BLOCK_GHOST_02_05;
			case BLOCK.GHOST_03_04:
				return BLOCK_GHOST_03_04;
			case BLOCK.GHOST_03_05:
				return BLOCK_GHOST_03_05;

			case BLOCK.FLOWER_00_03:
				return BLOCK_FLOWER_00_03;

			case BLOCK.SLIME_10_03:
				return BLOCK_SLIME_10_03;
			case BLOCK.SLIME_10_04:
				return BLOCK_SLIME_10_04;
			case BLOCK.SLIME_10_05:
				return BLOCK_SLIME_10_05;
			case BLOCK.SLIME_10_06:
				return BLOCK_SLIME_10_06;
			case BLOCK.SLIME_11_04:
				return BLOCK_SLIME_11_04;
			case BLOCK.SLIME_11_05:
				return BLOCK_SLIME_11_05;
			case BLOCK.SLIME_11_06:
				return BLOCK_SLIME_11_06;
			case BLOCK.SLIME_12_04:
				return BLOCK_SLIME_12_04;
			case BLOCK.SLIME_12_05:
				return BLOCK_SLIME_12_05;
			case BLOCK.SLIME_12_06:
				return BLOCK_SLIME_12_06;
			case BLOCK.SLIME_13_04:
				return BLOCK_SLIME_13_04;
			case BLOCK.SLIME_13_05:
				return BLOCK_SLIME_13_05;
			case BLOCK.SLIME_13_06:
				return BLOCK_SLIME_13_06;

			case BLOCK.BIG_SLIME_10_02:
				return BLOCK_BIG_SLIME_10_02;
			case BLOCK.BIG_SLIME_10_03:
				return BLOCK_BIG_SLIME_10_03;
			case BLOCK.BIG_SLIME_11_02:
				return BLOCK_BIG_SLIME_11_02;
			case BLOCK.BIG_SLIME_11_03:
				return BLOCK_BIG_SLIME_11_03;
			case BLOCK.BIG_SLIME_12_02:
				return BLOCK_BIG_SLIME_12_02;
			case BLOCK.BIG_SLIME_12_03:
				return BLOCK_BIG_SLIME_12_03;
			case BLOCK.BIG_SLIME_13_02:
				return BLOCK_BIG_SLIME_13_02;
			case BLOCK.BIG_SLIME_13_03:
				return BLOCK_BIG_SLIME_13_03;

			case BLOCK.MUSHROOM_10_04:
				return BLOCK_MUSHROOM_10_04;
			case BLOCK.MUSHROOM_10_05:
				return BLOCK_MUSHROOM_10_05;

			case BLOCK.SNAKE_10_04:
				return BLOCK_SNAKE_10_04;
			case BLOCK.SNAKE_10_05:
				return BLOCK_SNAKE_10_05;
			case BLOCK.SNAKE_11_04:
				return BLOCK_SNAKE_11_04;
			case BLOCK.SNAKE_11_05:
				return BLOCK_SNAKE_11_05;
			case BLOCK.SNAKE_12_04:
				return BLOCK_SNAKE_12_04;
			case BLOCK.SNAKE_12_05:
				return BLOCK_SNAKE_12_05;

			case BLOCK.BAT_10_04:
				return BLOCK_BAT_10_04;
			case BLOCK.BAT_10_05:
				return BLOCK_BAT_10_05;
			case BLOCK.BAT_11_04:
				return BLOCK_BAT_11_04;
			case BLOCK.BAT_11_05:
				return BLOCK_BAT_11_05;
			case BLOCK.BAT_12_04:
				return BLOCK_BAT_12_04;
			case BLOCK.BAT_12_05:
				return BLOCK_BAT_12_05;
			case BLOCK.BAT_13_04:
				return BLOCK_BAT_13_04;
			case BLOCK.BAT_13_05:
				return BLOCK_BAT_13_05;

			case BLOCK.GHOST_10_04:
				return BLOCK_GHOST_10_04;
			case BLOCK.GHOST_10_05:
				return BLOCK_GHOST_10_05;
			case BLOCK.GHOST_11_04:
				return BLOCK_GHOST_11_04;
			case BLOCK.GHOST_11_05:
				return BLOCK_GHOST_11_05;
			case BLOCK.GHOST_12_04:
				return BLOCK_GHOST_12_04;
			case BLOCK.GHOST_12_05:
				return BLOCK_GHOST_12_05;
			case BLOCK.GHOST_13_04:
				return BLOCK_GHOST_13_04;
			case BLOCK.GHOST_13_05:
				return BLOCK_GHOST_13_05;

			case BLOCK.FLOWER_10_03:
				return BLOCK_FLOWER_10_03;
				

			case BLOCK.RND_ST02_03:
				return BLOCK_RND_ST02_03;
			case BLOCK.RND_ST02_04:
				return BLOCK_RND_ST02_04;
			case BLOCK.RND_ST03_03:
				return BLOCK_RND_ST03_03;
			case BLOCK.RND_ST03_04:
				return BLOCK_RND_ST03_04;
			case BLOCK.RND_ST04_04:
				return BLOCK_RND_ST04_04;
			case BLOCK.RND_ST04_05:
				return BLOCK_RND_ST04_05;
			case BLOCK.RND_ST05_03:
				return BLOCK_RND_ST05_03;
			case BLOCK.RND_ST05_04:
				return BLOCK_RND_ST05_04;
			case BLOCK.RND_ST06_04:
				return BLOCK_RND_ST06_04;
			case BLOCK.RND_ST06_05:
				return BLOCK_RND_ST06_05;
			case BLOCK.RND_ST07_03:
				return BLOCK_RND_ST07_03;
			case BLOCK.RND_ST07_04:
				return BLOCK_RND_ST07_04;
			case BLOCK.RND_ST08_04:
				return BLOCK_RND_ST08_04;
			case BLOCK.RND_ST08_05:
				return BLOCK_RND_ST08_05;
				
			case BLOCK.RND_ST11_04:
				return BLOCK_RND_ST11_04;
			case BLOCK.RND_ST11_05:
				return BLOCK_RND_ST11_05;
			case BLOCK.RND_ST12_03:
				return BLOCK_RND_ST12_03;
			case BLOCK.RND_ST12_04:
				return BLOCK_RND_ST12_04;
			case BLOCK.RND_ST13_03:
				return BLOCK_RND_ST13_03;
			case BLOCK.RND_ST13_04:
				return BLOCK_RND_ST13_04;
			case BLOCK.RND_ST14_04:
				return BLOCK_RND_ST14_04;
			case BLOCK.RND_ST14_05:
				return BLOCK_RND_ST14_05;
			case BLOCK.RND_ST15_03:
				return BLOCK_RND_ST15_03;
			case BLOCK.RND_ST15_04:
				return BLOCK_RND_ST15_04;
			case BLOCK.RND_ST16_04:
				return BLOCK_RND_ST16_04;
			case BLOCK.RND_ST16_05:
				return BLOCK_RND_ST16_05;
			case BLOCK.RND_ST17_03:
				return BLOCK_RND_ST17_03;
			case BLOCK.RND_ST17_04:
				return BLOCK_RND_ST17_04;
			case BLOCK.RND_ST18_04:
				return BLOCK_RND_ST18_04;
			case BLOCK.RND_ST18_05:
				return BLOCK_RND_ST18_05;

			//-----------------------	エンドレス
			case BLOCK.RND_ENDLESS_LV01A_04:
				return BLOCK_RND_ENDLESS_LV01A_04;
			case BLOCK.RND_ENDLESS_LV01A_05:
				return BLOCK_RND_ENDLESS_LV01A_05;
			case BLOCK.RND_ENDLESS_LV01B_04:
				return BLOCK_RND_ENDLESS_LV01B_04;
			case BLOCK.RND_ENDLESS_LV01B_05:
				return BLOCK_RND_ENDLESS_LV01B_05;
			case BLOCK.RND_ENDLESS_LV02_04:
				return BLOCK_RND_ENDLESS_LV02_04;
			case BLOCK.RND_ENDLESS_LV02_05:
				return BLOCK_RND_ENDLESS_LV02_05;
			case BLOCK.RND_ENDLESS_LV03_04:
				return BLOCK_RND_ENDLESS_LV03_04;
			case BLOCK.RND_ENDLESS_LV03_05:
				return BLOCK_RND_ENDLESS_LV03_05;
			case BLOCK.RND_ENDLESS_LV04_04:
				return BLOCK_RND_ENDLESS_LV04_04;
			case BLOCK.RND_ENDLESS_LV04_05:
				return BLOCK_RND_ENDLESS_LV04_05;
			case BLOCK.RND_ENDLESS_LV05_04:
				return BLOCK_RND_ENDLESS_LV05_04;
			case BLOCK.RND_ENDLESS_LV05_05:
				return BLOCK_RND_ENDLESS_LV05_05;
			case BLOCK.RND_ENDLESS_LV06_04:
				return BLOCK_RND_ENDLESS_LV06_04;
			case BLOCK.RND_ENDLESS_LV06_05:
				return BLOCK_RND_ENDLESS_LV06_05;
			case BLOCK.RND_ENDLESS_LV07_04:
				return BLOCK_RND_ENDLESS_LV07_04;
			case BLOCK.RND_ENDLESS_LV07_05:
				return BLOCK_RND_ENDLESS_LV07_05;
			case BLOCK.RND_ENDLESS_LV08_04:
				return BLOCK_RND_ENDLESS_LV08_04;
			case BLOCK.RND_ENDLESS_LV08_05:
				return BLOCK_RND_ENDLESS_LV08_05;
			case BLOCK.RND_ENDLESS_LV09_04:
				return BLOCK_RND_ENDLESS_LV09_04;
			case BLOCK.RND_ENDLESS_LV09_05:
				return BLOCK_RND_ENDLESS_LV09_05;
			case BLOCK.RND_ENDLESS_LV10_04:
				return BLOCK_RND_ENDLESS_LV10_04;
			case BLOCK.RND_ENDLESS_LV10_05:
				return BLOCK_RND_ENDLESS_LV10_05;

			case BLOCK.RND_ENDLESS_HEAVEN_LV01_04:
				return BLOCK_RND_ENDLESS_HEAVEN_LV01_04;
			case BLOCK.RND_ENDLESS_HEAVEN_LV01_05:
				return BLOCK_RND_ENDLESS_HEAVEN_LV01_05;
			case BLOCK.RND_ENDLESS_HEAVEN_LV02_04:
				return BLOCK_RND_ENDLESS_HEAVEN_LV02_04;
			case BLOCK.RND_ENDLESS_HEAVEN_LV02_05:
				return BLOCK_RND_ENDLESS_HEAVEN_LV02_05;
			case BLOCK.RND_ENDLESS_HEAVEN_LV03_04:
				return BLOCK_RND_ENDLESS_HEAVEN_LV03_04;
			case BLOCK.RND_ENDLESS_HEAVEN_LV03_05:
				return BLOCK_RND_ENDLESS_HEAVEN_LV03_05;

			case BLOCK.RND_ENDLESS_HELL_LV01_04:
				return BLOCK_RND_ENDLESS_HELL_LV01_04;
			case BLOCK.RND_ENDLESS_HELL_LV01_05:
				return BLOCK_RND_ENDLESS_HELL_LV01_05;
			case BLOCK.RND_ENDLESS_HELL_LV02_04:
				return BLOCK_RND_ENDLESS_HELL_LV02_04;
			case BLOCK.RND_ENDLESS_HELL_LV02_05:
				return BLOCK_RND_ENDLESS_HELL_LV02_05;
			case BLOCK.RND_ENDLESS_HELL_LV03_04:
				return BLOCK_RND_ENDLESS_HELL_LV03_04;
			case BLOCK.RND_ENDLESS_HELL_LV03_05:
				return BLOCK_RND_ENDLESS_HELL_LV03_05;


			// Unlisted values break out of the switch instead of returning, leaving the final
			// return null as the single failure path.
			default:
				break;
		}
		// Null is the sole signal that the id matched no table; no exception is raised here.
		return null;
	}

}
