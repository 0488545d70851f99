/// <summary>
/// Holds one endless stage's spawn table as rows of command, value, x and y, which init hands to
/// the base class as _stage. It runs three rounds of rising level (LV01, LV02, LV03). In each
/// round, pairs of random hell blocks of sizes 05 and 04, with 0.7-second waits, sit in a loop with
/// count 50, followed by WAIT_CLEAR, a random boss from ENDLESS_BOSS_HELL at x 0, y 7, and
/// WAIT_CLEAR again.
/// </summary>
public class GM_EnemyList_Endless04 : GM_EnemyList
{
	/// <summary>
	/// Each round opens with START; the third round's blocks loop as LOOP2 inside a LOOP1_START
	/// that is closed by the last row, a LOOP1_END with count 0.
	/// </summary>
	readonly object[,] STAGE_SETTING = new object[,]
	{
		{COMMAND.START,	0,			0,			0},
		{COMMAND.WAIT,	1f,			0,			0},
		{COMMAND.LOOP1_START,	0,			0,			0},
		{COMMAND.BLOCK,	BLOCK.RND_ENDLESS_HELL_LV01_05,		0,			0},
		{COMMAND.WAIT,	0.7f,			0,			0},
		{COMMAND.BLOCK,	BLOCK.RND_ENDLESS_HELL_LV01_04,		0,			0},
		{COMMAND.WAIT,	0.7f,			0,			0},
		{COMMAND.LOOP1_END,	50,		0,			0},
		{COMMAND.WAIT_CLEAR,	0,			0,			0},
		{COMMAND.E_BOSS_RND,	RANDOM.ENDLESS_BOSS_HELL,		0f,			7.0f},
		{COMMAND.WAIT_CLEAR,	0,			0,			0},

		{COMMAND.START,	0,			0,			0},
		{COMMAND.LOOP1_START,	0,			0,			0},
		{COMMAND.BLOCK,	BLOCK.RND_ENDLESS_HELL_LV02_05,		0,			0},
		{COMMAND.WAIT,	0.7f,			0,			0},
		{COMMAND.BLOCK,	BLOCK.RND_ENDLESS_HELL_LV02_04,		0,			0},
		{COMMAND.WAIT,	0.7f,			0,			0},
		{COMMAND.LOOP1_END,	50,		0,			0},
		{COMMAND.WAIT_CLEAR,	0,			0,			0},
		{COMMAND.E_BOSS_RND,	RANDOM.ENDLESS_BOSS_HELL,		0f,			7.0f},
		{COMMAND.WAIT_CLEAR,	0,			0,			0},

		{COMMAND.START,	0,			0,			0},
		{COMMAND.LOOP1_START,	0,			0,			0},
		{COMMAND.LOOP2_START,	0,			0,			0},
		{COMMAND.BLOCK,	BLOCK.RND_ENDLESS_HELL_LV03_05,		0,			0},
		{COMMAND.WAIT,	0.7f,			0,			0},
		{COMMAND.BLOCK,	BLOCK.RND_ENDLESS_HELL_LV03_04,		0,			0},
		{COMMAND.WAIT,	0.7f,			0,			0},
		{COMMAND.LOOP2_END,	50,		0,			0},
		{COMMAND.WAIT_CLEAR,	0,			0,			0},
		{COMMAND.E_BOSS_RND,	RANDOM.ENDLESS_BOSS_HELL,		0f,			7.0f},
		{COMMAND.WAIT_CLEAR,	0,			0,			0},

		{COMMAND.START,	0,			0,			0},
		{COMMAND.LOOP1_END,			0,			0,			0}
	};

	// Use this for initialization
	public override void init()
	{
		_stage = STAGE_SETTING;
	}

}
