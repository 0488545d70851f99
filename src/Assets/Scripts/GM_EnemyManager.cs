/*
 * Runs a stage's scripted enemy spawning and owns every enemy and enemy attack it creates. init
 * picks a GM_EnemyList subclass for the stage, and update is then called each frame to drive a
 * small state machine. In SPAWN, update_Spawn reads four-column command rows, from the stage table
 * or from a block table, and runs them through setCommand until one of them ends the batch. The
 * remaining states wait on a timer or on the field being empty before returning to SPAWN. Spawned
 * enemies and attacks sit in two ArrayLists that update advances and prunes each frame.
 */
using UnityEngine;
using System.Collections;
public class GM_EnemyManager : MonoBehaviour
{
    //*****Variable
    private const int BLOCK_SIZE = 50;//Blockになってるデータの長さ
    private const int BLOCK_MAX = 999999;//Blockの数
    /// <summary>
    /// Length of the WARNING state in seconds. It is measured from the _timeStart that the
    /// WAIT_WARNING command sets to the current time, so spawning resumes 2 seconds after that
    /// command runs.
    /// </summary>
    private const float WARNING_TIME = 2.0f;//警告にかかる時間(秒)

    //*****Prefab
    //通常
    public GameObject _pfEnemySlimeSP;
    public GameObject _pfEnemySlimeGold;
    public GameObject _pfEnemySlime00;
    public GameObject _pfEnemySlime01;
    public GameObject _pfEnemySlime02;
    public GameObject _pfEnemySlime03;
    public GameObject _pfEnemyBigSlime00;
    public GameObject _pfEnemyBigSlime01;
    public GameObject _pfEnemyBigSlime02;
    public GameObject _pfEnemyBigSlime03;
    public GameObject _pfEnemyMushroom00;
    public GameObject _pfEnemySnake00;
    public GameObject _pfEnemySnake01;
    public GameObject _pfEnemySnake02;
    public GameObject _pfEnemyBat00;
    public GameObject _pfEnemyBat01;
    public GameObject _pfEnemyBat02;
    public GameObject _pfEnemyBat03;
    public GameObject _pfEnemyGhost00;
    public GameObject _pfEnemyGhost01;
    public GameObject _pfEnemyGhost02;
    public GameObject _pfEnemyGhost03;
    public GameObject _pfEnemySkeleton00;
    public GameObject _pfEnemySkeleton01;
    public GameObject _pfEnemySkeleton02;
    public GameObject _pfEnemyScorpion00;
    public GameObject _pfEnemyScorpion01;
    public GameObject _pfEnemyDevil00;
    public GameObject _pfEnemyDevil01;
    public GameObject _pfEnemyDevil02;
    public GameObject _pfEnemyFlower00;
    public GameObject _pfEnemyFlower01;
    public GameObject _pfEnemyFlower02;
    public GameObject _pfEnemyStrongGhost00;
    public GameObject _pfEnemyStrongGhost01;
    public GameObject _pfEnemyStrongGhost02;
    public GameObject _pfEnemyStrongGhost03;
    public GameObject _pfEnemyWorm00;
    public GameObject _pfEnemyWorm01;
    public GameObject _pfEnemyWorm02;
    public GameObject _pfEnemyWormFire00;
    public GameObject _pfEnemyWormFire01;
    public GameObject _pfEnemyWormFire02;

    public GameObject _pfEnemyWoodMan00;

    //難しい
    public GameObject _pfEnemySlime10;
    public GameObject _pfEnemySlime11;
    public GameObject _pfEnemySlime12;
    public GameObject _pfEnemySlime13;
    public GameObject _pfEnemyBigSlime10;
    public GameObject _pfEnemyBigSlime11;
    public GameObject _pfEnemyBigSlime12;
    public GameObject _pfEnemyBigSlime13;
    public GameObject _pfEnemyMushroom10;
    public GameObject _pfEnemySnake10;
    public GameObject _pfEnemySnake11;
    public GameObject _pfEnemySnake12;
    public GameObject _pfEnemyBat10;
    public GameObject _pfEnemyBat11;
    public GameObject _pfEnemyBat12;
    public GameObject _pfEnemyBat13;
    public GameObject _pfEnemyGhost10;
    public GameObject _pfEnemyGhost11;
    public GameObject _pfEnemyGhost12;
    public GameObject _pfEnemyGhost13;
    public GameObject _pfEnemySkeleton10;
    public GameObject _pfEnemySkeleton11;
    public GameObject _pfEnemySkeleton12;
    public GameObject _pfEnemyScorpion10;
    public GameObject _pfEnemyScorpion11;
    public GameObject _pfEnemyDevil10;
    public GameObject _pfEnemyDevil11;
    public GameObject _pfEnemyDevil12;
    public GameObject _pfEnemyFlower10;
    public GameObject _pfEnemyFlower11;
    public GameObject _pfEnemyFlower12;
    public GameObject _pfEnemyStrongGhost10;
    public GameObject _pfEnemyStrongGhost11;
    public GameObject _pfEnemyStrongGhost12;
    public GameObject _pfEnemyStrongGhost13;
    public GameObject _pfEnemyWorm10;
    public GameObject _pfEnemyWorm11;
    public GameObject _pfEnemyWorm12;
    public GameObject _pfEnemyWormFire10;
    public GameObject _pfEnemyWormFire11;
    public GameObject _pfEnemyWormFire12;
    public GameObject _pfEnemyWoodMan10;

    //Boss
    public GameObject _pfBossSerpent00;
    public GameObject _pfBossSerpentZako00;
    public GameObject _pfBossWoodTree00;
    public GameObject _pfBossBat00;
    public GameObject _pfBossBatZako00;
    public GameObject _pfBossGolem00;
    public GameObject _pfBossPriest00;
    public GameObject _pfBossPriestFire00;
    public GameObject _pfBossSpirit00;
    public GameObject _pfBossCrystal00;
    public GameObject _pfBossCrystal01;
    public GameObject _pfBossPrince00;
    public GameObject _pfBossPrinceFire00;
    public GameObject _pfBossKing00;
    public GameObject _pfBossKingZako00;
    public GameObject _pfBossKingFire00;

    /// <summary>
    /// The harder boss set, selected by the _10 and _11 boss IDs.
    /// </summary>
    public GameObject _pfBossSerpent10;
    public GameObject _pfBossSerpentZako10;
    public GameObject _pfBossWoodTree10;
    public GameObject _pfBossBat10;
    public GameObject _pfBossBatZako10;
    public GameObject _pfBossGolem10;
    public GameObject _pfBossPriest10;
    public GameObject _pfBossPriestFire10;
    public GameObject _pfBossSpirit10;
    public GameObject _pfBossCrystal10;
    public GameObject _pfBossCrystal11;
    public GameObject _pfBossPrince10;
    public GameObject _pfBossPrinceFire10;
    public GameObject _pfBossKing10;
    public GameObject _pfBossKingZako10;
    public GameObject _pfBossKingFire10;

    //*****プロパティ
    //Enemy管理リスト
    private ArrayList _listEnemy;
    //Enemyの攻撃リスト
    private ArrayList _listEnemyAttack;

    //状態
    private STATE _state;
    //Enemyを作るリスト
    private GM_EnemyList _clsEnemyList;
    //Enemyを作るブロック
    private object[,] _block;

    //開始時間
    private float _timeStart;
    //待機時間
    private float _timeWait;
    //Enemyを作るリストの番地
    private int _indexEnemyList;
    //Enemyを作るブロックの番地
    private int _indexBlock;
    //状態変化したか
    private bool _flgStateChange;
    
    //Loop1の開始番地
    private int _indexLoop1Start;
    //Loop2の開始番地
    private int _indexLoop2Start;
    //Loop1の回数
    private int _countLoop1;
    //Loop2の回数
    private int _countLoop2;

    //スライムガードに使うよつ目のぞうれんのリスト
    private GameObject[] _listStrongGhost;
    /// <summary>
    /// The nine x positions, spaced 0.75 apart from -3 to 3, where a randomly drawn strong ghost
    /// can stand. Each entry's index is also its slot in _listStrongGhost. A row's posX must equal
    /// one of these values exactly, because the slot lookup in setCommand compares floats with ==.
    /// </summary>
    private readonly float[] STRONG_GHOST_POS_X = { -3.0f, -2.25f, -1.5f, -0.75f, 0.0f, 0.75f, 1.5f, 2.25f, 3.0f };

    //*****プロパティ(Getter / Setter)
    public STATE state { get { return _state; } }
    /// <summary>
    /// update clears this at its start, so after update returns it is true only if that call
    /// changed the state. startSpawn sets it outside update, and it stays true until the next
    /// update clears it.
    /// </summary>
    public bool flgStateChange { get { return _flgStateChange; } }

    //*****public
    public enum STATE
    {
        /// <summary>
        /// update_Start only switches to SPAWN and sets no timers. Spawning therefore resumes one
        /// update after the START command.
        /// </summary>
        START,//開始前
        /// <summary>
        /// update has no handler for STOP, so no commands run until startSpawn is called. Existing
        /// enemies and attacks are still updated.
        /// </summary>
        STOP,//停止中
        SPAWN,//生成
        /// <summary>
        /// Set by WAIT_WARNING. update_Warning returns to SPAWN once WARNING_TIME has passed.
        /// </summary>
        WARNING,//警告中
        /// <summary>
        /// In both boss states, update_BossBattle waits until _listEnemy is empty and then returns
        /// to SPAWN.
        /// </summary>
        BOSS_BATTLE,//ボス戦
        LAST_BOSS_BATTLE,//ラスボス戦
        /// <summary>
        /// Reached by the END command. Like STOP it has no update handler, but startSpawn is the
        /// only shown way out of STOP.
        /// </summary>
        CLEAR,//終了
    }//状態

    //*****private
    //Enemyプレハブを取得する
    private GameObject getEnemyPrefab(GM_EnemyList.ENEMY enemyID)
    {
        // Returns the prefab field for each enemy ID. Every case returns directly, so there is no
        // fall-through.
        switch (enemyID)
        {
            case GM_EnemyList.ENEMY.SLIME_SP: return _pfEnemySlimeSP;
            case GM_EnemyList.ENEMY.SLIME_GOLD: return _pfEnemySlimeGold;
            case GM_EnemyList.ENEMY.SLIME_00: return _pfEnemySlime00;
            case GM_EnemyList.ENEMY.SLIME_01: return _pfEnemySlime01;
            case GM_EnemyList.ENEMY.SLIME_02: return _pfEnemySlime02;
            case GM_EnemyList.ENEMY.SLIME_03: return _pfEnemySlime03;
            case GM_EnemyList.ENEMY.BIG_SLIME_00: return _pfEnemyBigSlime00;
            case GM_EnemyList.ENEMY.BIG_SLIME_01: return _pfEnemyBigSlime01;
            case GM_EnemyList.ENEMY.BIG_SLIME_02: return _pfEnemyBigSlime02;
            case GM_EnemyList.ENEMY.BIG_SLIME_03: return _pfEnemyBigSlime03;
            case GM_EnemyList.ENEMY.MUSHROOM_00: return _pfEnemyMushroom00;
            case GM_EnemyList.ENEMY.SNAKE_00: return _pfEnemySnake00;
            case GM_EnemyList.ENEMY.SNAKE_01: return _pfEnemySnake01;
            case GM_EnemyList.ENEMY.SNAKE_02: return _pfEnemySnake02;
            case GM_EnemyList.ENEMY.BAT_00: return _pfEnemyBat00;
            case GM_EnemyList.ENEMY.BAT_01: return _pfEnemyBat01;
            case GM_EnemyList.ENEMY.BAT_02: return _pfEnemyBat02;
            case GM_EnemyList.ENEMY.BAT_03: return _pfEnemyBat03;
            case GM_EnemyList.ENEMY.GHOST_00: return _pfEnemyGhost00;
            case GM_EnemyList.ENEMY.GHOST_01: return _pfEnemyGhost01;
            case GM_EnemyList.ENEMY.GHOST_02: return _pfEnemyGhost02;
            case GM_EnemyList.ENEMY.GHOST_03: return _pfEnemyGhost03;
            case GM_EnemyList.ENEMY.SKELETON_00: return _pfEnemySkeleton00;
            case GM_EnemyList.ENEMY.SKELETON_01: return _pfEnemySkeleton01;
            case GM_EnemyList.ENEMY.SKELETON_02: return _pfEnemySkeleton02;
            case GM_EnemyList.ENEMY.SCORPION_00: return _pfEnemyScorpion00;
            case GM_EnemyList.ENEMY.SCORPION_01: return _pfEnemyScorpion01;
            case GM_EnemyList.ENEMY.DEVIL_00: return _pfEnemyDevil00;
            case GM_EnemyList.ENEMY.DEVIL_01: return _pfEnemyDevil01;
            case GM_EnemyList.ENEMY.DEVIL_02: return _pfEnemyDevil02;
            case GM_EnemyList.ENEMY.FLOWER_00: return _pfEnemyFlower00;
            case GM_EnemyList.ENEMY.FLOWER_01: return _pfEnemyFlower01;
            case GM_EnemyList.ENEMY.FLOWER_02: return _pfEnemyFlower02;
            case GM_EnemyList.ENEMY.STRONG_GHOST_00: return _pfEnemyStrongGhost00;
            case GM_EnemyList.ENEMY.STRONG_GHOST_01: return _pfEnemyStrongGhost01;
            case GM_EnemyList.ENEMY.STRONG_GHOST_02: return _pfEnemyStrongGhost02;
            case GM_EnemyList.ENEMY.STRONG_GHOST_03: return _pfEnemyStrongGhost03;
            case GM_EnemyList.ENEMY.WORM_00: return _pfEnemyWorm00;
            case GM_EnemyList.ENEMY.WORM_01: return _pfEnemyWorm01;
            case GM_EnemyList.ENEMY.WORM_02: return _pfEnemyWorm02;
            case GM_EnemyList.ENEMY.WORM_FIRE_00: return _pfEnemyWormFire00;
            case GM_EnemyList.ENEMY.WORM_FIRE_01: return _pfEnemyWormFire01;
            case GM_EnemyList.ENEMY.WORM_FIRE_02: return _pfEnemyWormFire02;
            case GM_EnemyList.ENEMY.WOODMAN_00: return _pfEnemyWoodMan00;

            case GM_EnemyList.ENEMY.SLIME_10: return _pfEnemySlime10;
            case GM_EnemyList.ENEMY.SLIME_11: return _pfEnemySlime11;
            case GM_EnemyList.ENEMY.SLIME_12: return _pfEnemySlime12;
            case GM_EnemyList.ENEMY.SLIME_13: return _pfEnemySlime13;
            case GM_EnemyList.ENEMY.BIG_SLIME_10: return _pfEnemyBigSlime10;
            case GM_EnemyList.ENEMY.BIG_SLIME_11: return _pfEnemyBigSlime11;
            case GM_EnemyList.ENEMY.BIG_SLIME_12: return _pfEnemyBigSlime12;
            case GM_EnemyList.ENEMY.BIG_SLIME_13: return _pfEnemyBigSlime13;
            case GM_EnemyList.ENEMY.MUSHROOM_10: return _pfEnemyMushroom10;
            case GM_EnemyList.ENEMY.SNAKE_10: return _pfEnemySnake10;
            case GM_EnemyList.ENEMY.SNAKE_11: return _pfEnemySnake11;
            case GM_EnemyList.ENEMY.SNAKE_12: return _pfEnemySnake12;
            case GM_EnemyList.ENEMY.BAT_10: return _pfEnemyBat10;
            case GM_EnemyList.ENEMY.BAT_11: return _pfEnemyBat11;
            case GM_EnemyList.ENEMY.BAT_12: return _pfEnemyBat12;
            case GM_EnemyList.ENEMY.BAT_13: return _pfEnemyBat13;
            case GM_EnemyList.ENEMY.GHOST_10: return _pfEnemyGhost10;
            case GM_EnemyList.ENEMY.GHOST_11: return _pfEnemyGhost11;
            case GM_EnemyList.ENEMY.GHOST_12: return _pfEnemyGhost12;
            case GM_EnemyList.ENEMY.GHOST_13: return _pfEnemyGhost13;
            case GM_EnemyList.ENEMY.SKELETON_10: return _pfEnemySkeleton10;
            case GM_EnemyList.ENEMY.SKELETON_11: return _pfEnemySkeleton11;
            case GM_EnemyList.ENEMY.SKELETON_12: return _pfEnemySkeleton12;
            case GM_EnemyList.ENEMY.SCORPION_10: return _pfEnemyScorpion10;
            case GM_EnemyList.ENEMY.SCORPION_11: return _pfEnemyScorpion11;
            case GM_EnemyList.ENEMY.DEVIL_10: return _pfEnemyDevil10;
            case GM_EnemyList.ENEMY.DEVIL_11: return _pfEnemyDevil11;
            case GM_EnemyList.ENEMY.DEVIL_12: return _pfEnemyDevil12;
            case GM_EnemyList.ENEMY.FLOWER_10: return _pfEnemyFlower10;
            case GM_EnemyList.ENEMY.FLOWER_11: return _pfEnemyFlower11;
            case GM_EnemyList.ENEMY.FLOWER_12: return _pfEnemyFlower12;
            case GM_EnemyList.ENEMY.STRONG_GHOST_10: return _pfEnemyStrongGhost10;
            case GM_EnemyList.ENEMY.STRONG_GHOST_11: return _pfEnemyStrongGhost11;
            case GM_EnemyList.ENEMY.STRONG_GHOST_12: return _pfEnemyStrongGhost12;
            case GM_EnemyList.ENEMY.STRONG_GHOST_13: return _pfEnemyStrongGhost13;
            case GM_EnemyList.ENEMY.WORM_10: return _pfEnemyWorm10;
            case GM_EnemyList.ENEMY.WORM_11: return _pfEnemyWorm11;
            case GM_EnemyList.ENEMY.WORM_12: return _pfEnemyWorm12;
            case GM_EnemyList.ENEMY.WORM_FIRE_10: return _pfEnemyWormFire10;
            case GM_EnemyList.ENEMY.WORM_FIRE_11: return _pfEnemyWormFire11;
            case GM_EnemyList.ENEMY.WORM_FIRE_12: return _pfEnemyWormFire12;
            case GM_EnemyList.ENEMY.WOODMAN_10: return _pfEnemyWoodMan10;

            case GM_EnemyList.ENEMY.BOSS_SERPENT_00: return _pfBossSerpent00;
            case GM_EnemyList.ENEMY.BOSS_SERPENT_ZAKO_00: return _pfBossSerpentZako00;
            case GM_EnemyList.ENEMY.BOSS_WOODTREE_00: return _pfBossWoodTree00;
            case GM_EnemyList.ENEMY.BOSS_BAT_00: return _pfBossBat00;
            case GM_EnemyList.ENEMY.BOSS_BAT_ZAKO_00: return _pfBossBatZako00;
            case GM_EnemyList.ENEMY.BOSS_GOLEM_00: return _pfBossGolem00;
            case GM_EnemyList.ENEMY.BOSS_PRIEST_00: return _pfBossPriest00;
            case GM_EnemyList.ENEMY.BOSS_PRIEST_FIRE_00: return _pfBossPriestFire00;
            case GM_EnemyList.ENEMY.BOSS_SPIRIT_00: return _pfBossSpirit00;
            case GM_EnemyList.ENEMY.BOSS_CRYSTAL_00: return _pfBossCrystal00;
            case GM_EnemyList.ENEMY.BOSS_CRYSTAL_01: return _pfBossCrystal01;
            case GM_EnemyList.ENEMY.BOSS_PRINCE_00: return _pfBossPrince00;
            case GM_EnemyList.ENEMY.BOSS_PRINCE_FIRE_00: return _pfBossPrinceFire00;
            case GM_EnemyList.ENEMY.BOSS_KING_00: return _pfBossKing00;
            case GM_EnemyList.ENEMY.BOSS_KING_ZAKO_00: return _pfBossKingZako00;
            case GM_EnemyList.ENEMY.BOSS_KING_FIRE_00: return _pfBossKingFire00;

            case GM_EnemyList.ENEMY.BOSS_SERPENT_10: return _pfBossSerpent10;
            case GM_EnemyList.ENEMY.BOSS_SERPENT_ZAKO_10: return _pfBossSerpentZako10;
            case GM_EnemyList.ENEMY.BOSS_WOODTREE_10: return _pfBossWoodTree10;
            case GM_EnemyList.ENEMY.BOSS_BAT_10: return _pfBossBat10;
            case GM_EnemyList.ENEMY.BOSS_BAT_ZAKO_10: return _pfBossBatZako10;
            case GM_EnemyList.ENEMY.BOSS_GOLEM_10: return _pfBossGolem10;
            case GM_EnemyList.ENEMY.BOSS_PRIEST_10: return _pfBossPriest10;
            case GM_EnemyList.ENEMY.BOSS_PRIEST_FIRE_10: return _pfBossPriestFire10;
            case GM_EnemyList.ENEMY.BOSS_SPIRIT_10: return _pfBossSpirit10;
            case GM_EnemyList.ENEMY.BOSS_CRYSTAL_10: return _pfBossCrystal10;
            case GM_EnemyList.ENEMY.BOSS_CRYSTAL_11: return _pfBossCrystal11;
            case GM_EnemyList.ENEMY.BOSS_PRINCE_10: return _pfBossPrince10;
            case GM_EnemyList.ENEMY.BOSS_PRINCE_FIRE_10: return _pfBossPrinceFire10;
            case GM_EnemyList.ENEMY.BOSS_KING_10: return _pfBossKing10;
            case GM_EnemyList.ENEMY.BOSS_KING_ZAKO_10: return _pfBossKingZako10;
            case GM_EnemyList.ENEMY.BOSS_KING_FIRE_10: return _pfBossKingFire10;
        }

        // Any ID not listed above yields null.
        return null;
    }

    //変数を初期化する
    private void Awake()
    {
        // Awake creates the collections and resets the cursors. It does not set _clsEnemyList, so
        // init must run before the first update; update_Spawn reads _clsEnemyList in the initial
        // SPAWN state.
        _listEnemy = new ArrayList();
        _listEnemyAttack = new ArrayList();
        // The manager starts directly in SPAWN rather than START. The first update after init
        // therefore evaluates spawn commands at once, and because no wait is set, it runs them
        // only when no enemies exist.
        _state = STATE.SPAWN;
        _block = null;
        _indexEnemyList = 0;
        _indexBlock = 0;
        _flgStateChange = false;

        _indexLoop1Start = 0;
        _indexLoop2Start = 0;
        _countLoop1 = 0;
        _countLoop2 = 0;

        // One slot per entry in STRONG_GHOST_POS_X. A slot holds the strong ghost spawned at that
        // x, or null when the spot is free.
        _listStrongGhost = new GameObject[9];//Nullで埋められている
    }

    //Enemyデータを作る
    public void init(GM_Global.STAGE stage)
    {
        // Chooses the command list for the stage. Each list supplies the stage table, random
        // tables and blocks that setCommand reads.
        switch (stage)
        {
            //一般
            case GM_Global.STAGE.ST01:
            // default shares the ST01 case, so any stage value without its own case gets the first
            // stage's list.
            default: _clsEnemyList = new GM_EnemyList_St01(); break;
            case GM_Global.STAGE.ST02: _clsEnemyList = new GM_EnemyList_St02(); break;
            case GM_Global.STAGE.ST03: _clsEnemyList = new GM_EnemyList_St03(); break;

            // Stages ST04 to ST09 continue the normal set, following the same pattern.
            case GM_Global.STAGE.ST04: _clsEnemyList = new GM_EnemyList_St04(); break;
            case GM_Global.STAGE.ST05: _clsEnemyList = new GM_EnemyList_St05(); break;
            case GM_Global.STAGE.ST06: _clsEnemyList = new GM_EnemyList_St06(); break;

            case GM_Global.STAGE.ST07: _clsEnemyList = new GM_EnemyList_St07(); break;
            case GM_Global.STAGE.ST08: _clsEnemyList = new GM_EnemyList_St08(); break;
            case GM_Global.STAGE.ST09: _clsEnemyList = new GM_EnemyList_St09(); break;

            //難しい
            case GM_Global.STAGE.ST11: _clsEnemyList = new GM_EnemyList_St11(); break;
            // Stages ST12 to ST19 continue the harder set, following the same pattern.
            case GM_Global.STAGE.ST12: _clsEnemyList = new GM_EnemyList_St12(); break;
            case GM_Global.STAGE.ST13: _clsEnemyList = new GM_EnemyList_St13(); break;

            case GM_Global.STAGE.ST14: _clsEnemyList = new GM_EnemyList_St14(); break;
            case GM_Global.STAGE.ST15: _clsEnemyList = new GM_EnemyList_St15(); break;
            case GM_Global.STAGE.ST16: _clsEnemyList = new GM_EnemyList_St16(); break;

            case GM_Global.STAGE.ST17: _clsEnemyList = new GM_EnemyList_St17(); break;
            case GM_Global.STAGE.ST18: _clsEnemyList = new GM_EnemyList_St18(); break;
            case GM_Global.STAGE.ST19: _clsEnemyList = new GM_EnemyList_St19(); break;

            //エンドレス
            case GM_Global.STAGE.ENDLESS01: _clsEnemyList = new GM_EnemyList_Endless01(); break;
            // The remaining endless stages each get their own list class.
            case GM_Global.STAGE.ENDLESS02: _clsEnemyList = new GM_EnemyList_Endless02(); break;
            case GM_Global.STAGE.ENDLESS03: _clsEnemyList = new GM_EnemyList_Endless03(); break;
            case GM_Global.STAGE.ENDLESS04: _clsEnemyList = new GM_EnemyList_Endless04(); break;

            //チュートリアル
            case GM_Global.STAGE.TUTORIAL: _clsEnemyList = new GM_EnemyList_Tutorial(); break;
        }

        //Enemyを作る
        _clsEnemyList.init();

        //開始時間を取得する
        _timeStart = Time.time;

        //待機時間をリセットする
        _timeWait = 0.0f;

        //Enemyを作るリストの番地を0にする
        _indexEnemyList = 0;

        //状態変化をリセットする
        _flgStateChange = false;
    }

    //更新する
    public void update(float move, int speed)
    {
        //状態変化をリセットする
        _flgStateChange = false;

        // Only one state handler runs per call. STOP and CLEAR have no case, so in those states
        // only the enemy and attack loops below do any work.
        switch (_state)
        {
            case STATE.START: update_Start(); break;
            case STATE.SPAWN: update_Spawn(); break;
            case STATE.WARNING: update_Warning(); break;
            case STATE.BOSS_BATTLE: update_BossBattle(); break;
            // The last boss uses the same handler as an ordinary boss. The separate state only
            // differs in what outside code sees through the state property.
            case STATE.LAST_BOSS_BATTLE: update_BossBattle(); break;
        }

        //Enemyの移動距離
        float enemyMove = move * speed;

        //Enemyの更新
        for (int i = _listEnemy.Count - 1; i >= 0; i--)
        {
            // The loop runs from the last index down, so RemoveAt(i) does not shift an entry that
            // has not been visited yet.
            GameObject enemyObj = (GameObject)_listEnemy[i];
            // Re-parenting happens on every frame because createChara does not parent new enemies.
            enemyObj.transform.parent = this.transform;
            // Every entry is expected to carry a GM_Enemy component.
            GM_Enemy enemy = enemyObj.GetComponent<GM_Enemy>();

            //Enemyの更新
            enemy.update(enemyMove);

            //Enemyを消さないとならない場合
            if (enemy.checkDelete())
            {
                // The entry is removed from the list before its object is destroyed. This also
                // frees any strong-ghost slot that points at it, through the check below.
                _listEnemy.RemoveAt(i);
                Destroy(enemyObj);
            }
        }

        //スライムガードに使う四体目ののぞうれんをリストから削除する
        for(int i=0; i<9; i++)
        {
            // This runs after the enemy loop, so a ghost deleted in this frame releases its slot
            // in the same frame.
            GameObject obj = _listStrongGhost[i];

            //Nullではなく、のぞうれんが破壊されている場合
            if(obj != null && _listEnemy.IndexOf(obj) == -1)
            {
                // The ghost is no longer in _listEnemy, so the slot and its neighbours become
                // available to setCommand's strong-ghost placement again.
                _listStrongGhost[i] = null;
            }
        }

        //EnemyAttackの更新
        for (int i = _listEnemyAttack.Count - 1; i >= 0; i--)
        {
            // Attacks are handled like enemies: walked backwards, re-parented, updated, then
            // removed and destroyed when they report checkDelete.
            GameObject enemyAttackObj = (GameObject)_listEnemyAttack[i];
            enemyAttackObj.transform.parent = this.transform;
            GM_EnemyAttack enemyAttack = enemyAttackObj.GetComponent<GM_EnemyAttack>();

            //EnemyAttackの更新
            enemyAttack.update();

            //EnemyAttackを消さないとならない場合
            if (enemyAttack.checkDelete())
            {
                _listEnemyAttack.RemoveAt(i);
                Destroy(enemyAttackObj);
            }
        }
    }

    //更新する(開始)
    private void update_Start()
    {
        //スポーンに切り替える
        _state = STATE.SPAWN;
        // The next update call will run update_Spawn.
        _flgStateChange = true;
    }

    //更新する(生成)
    private void update_Spawn()
    {
        //経過時間を計算する
        float elapsedTime = Time.time - _timeStart;

        // Commands run in two cases: a timed wait (_timeWait above 0) has run out, or there is no
        // timed wait and every enemy is gone. A _timeWait of 0 therefore means "wait for the field
        // to clear" rather than "run at once", unless the list is already empty.
        if ((elapsedTime >= _timeWait && _timeWait != 0.0f) || (_timeWait == 0.0f && _listEnemy.Count == 0))
        {
            //待機をクリアしていた場合は、待機をクリアしていて、1匹も出ていない
            if (_timeWait == 0.0f)
            {
                // Recording the current elapsed time as the wait makes the overshoot (elapsedTime
                // - _timeWait) zero. The WAIT and WAIT_CLEAR rebasing of _timeStart then starts
                // the next wait from now.
                _timeWait = elapsedTime;
            }

            //コマンドを繰り返す
            bool flgLoop = true;
            // This runs command rows in the same frame until setCommand returns false, which only
            // START, WAIT, WAIT_CLEAR, WAIT_WARNING, END and STOP do. Spawn, boss, block and loop
            // rows keep the batch going.
            do
            {
                //ブロック情報を作っていない場合
                if (_block == null)
                {
                    // Reads row _indexEnemyList of the stage table. Columns 0 to 3 are the
                    // command, an ID or count or time, and two floats.
                    flgLoop = setCommand(elapsedTime, _clsEnemyList.stage[_indexEnemyList, 0],
                                                    _clsEnemyList.stage[_indexEnemyList, 1],
                                                    _clsEnemyList.stage[_indexEnemyList, 2],
                                                    _clsEnemyList.stage[_indexEnemyList, 3]);
                    // The increment happens after setCommand. A LOOP_START therefore records its
                    // own row, and a LOOP_END that jumps back resumes at the row after it.
                    _indexEnemyList++;
                }
                else
                {
                    // While a block is active, rows come from the block table and _indexEnemyList
                    // does not move.
                    flgLoop = setCommand(elapsedTime, _block[_indexBlock, 0], 
                                                    _block[_indexBlock, 1], 
                                                    _block[_indexBlock, 2], 
                                                    _block[_indexBlock, 3]);
                    // After the block's last row, _block is set to null and the next iteration
                    // continues from the stage table at the row after the BLOCK command.
                    _indexBlock++;

                    //ブロック情報の配列の最後に行った場合
                    if (_indexBlock >= _block.GetLength(0))
                    {
                        //ブロック情報をなかったことにする
                        _block = null;
                    }
                }
            } while (flgLoop);
        }
    }

    //更新する(警告)
    private void update_Warning()
    {
        //開始時から、WARNING_TIME秒以上が経っている場合
        if ((Time.time - _timeStart) >= WARNING_TIME)
        {
            //スポーンに切り替える
            _state = STATE.SPAWN;
            // _timeStart and _timeWait were both reset by WAIT_WARNING. With _timeWait at 0,
            // update_Spawn then waits for the field to clear before running more commands.
            _flgStateChange = true;
        }
    }

    //更新する(ボス戦)
    private void update_BossBattle()
    {
        //1匹も敵がいない場合
        if (_listEnemy.Count == 0)
        {
            //生成に切り替える
            _state = STATE.SPAWN;
            // The spawn timers are left as they were before the boss. If a timed wait was pending,
            // it is checked against the original _timeStart and may already have passed.
            _flgStateChange = true;
        }
    }

    //********** 命令を設定する **********
    private bool setCommand(float elapsedTime, object p0, object p1, object p2, object p3)
    {
        // The batch keeps running unless a command below sets this to false.
        bool result = true;

        // Each cell is an object that is unboxed by exact type. p0 must hold a boxed int, and for
        // spawn rows p2 and p3 must hold boxed floats, or the cast throws InvalidCastException.
        GM_EnemyList.COMMAND command = (GM_EnemyList.COMMAND)(int)p0;

        //通常
        if (command == GM_EnemyList.COMMAND.E_ZAKO)
        {
            GM_EnemyList.ENEMY enemyID = (GM_EnemyList.ENEMY)(int)p1;
            float posX = (float)p2;
            float posY = (float)p3;

            // The enemy is created at the row's coordinates and added to _listEnemy.
            createChara(enemyID, posX, posY);
        }
        //ボス戦
        else if (command == GM_EnemyList.COMMAND.E_BOSS)
        {
            GM_EnemyList.ENEMY enemyID = (GM_EnemyList.ENEMY)(int)p1;
            float posX = (float)p2;
            float posY = (float)p3;

            //ラスボスの場合
            if (enemyID == GM_EnemyList.ENEMY.BOSS_KING_00 ||
                enemyID == GM_EnemyList.ENEMY.BOSS_KING_10)
            {
                //ラスボス戦状態にする
                _state = STATE.LAST_BOSS_BATTLE;
                _flgStateChange = true;
            }
            //それ以外の場合
            else
            {
                //ボス戦状態にする
                _state = STATE.BOSS_BATTLE;
                _flgStateChange = true;
            }

            createChara(enemyID, posX, posY);
        }
        //通常(ランダムで作る)
        else if (command == GM_EnemyList.COMMAND.E_ZAKO_RND)
        {
            // p1 names a random table, and getRandomEnemy draws one enemy ID from it.
            GM_EnemyList.RANDOM random = (GM_EnemyList.RANDOM)(int)p1;
            float posX = (float)p2;
            float posY = (float)p3;

            //スライムガード作成確認用
            bool flgCreate = false;
            GM_EnemyList.ENEMY enemyID;
            int indexGhost;

            // Draws until the result is not a strong ghost, or is a strong ghost whose spot and
            // both neighbours are free.
            do
            {
                flgCreate = false;
                // Reset on every draw, so if a ghost is rejected and a non-ghost is drawn next, no
                // slot is recorded.
                indexGhost = -1;
                enemyID = _clsEnemyList.getRandomEnemy(random);

                //のぞうれんを作る場合
                if (enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_00 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_01 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_02 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_03 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_10 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_11 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_12 ||
                    enemyID == GM_EnemyList.ENEMY.STRONG_GHOST_13)
                {
                    //何番目ののぞうれんかを探す
                    for (int i = 0; i < 9; i++)
                    {
                        // Exact float match against the nine positions. For example, posX 0.0
                        // gives index 4.
                        if (STRONG_GHOST_POS_X[i] == posX)
                        {
                            indexGhost = i;
                            break;
                        }
                    }

                    // The neighbours of the chosen slot. With index 4 these are 3 and 5, so a
                    // ghost is never placed next to another ghost.
                    int indexGhostMin = indexGhost - 1;
                    int indexGhostMax = indexGhost + 1;

                    //範囲を超過しない様にする
                    if (indexGhostMin < 0)
                    {
                        // At the left edge (index 0) the lower neighbour is clamped to the slot
                        // itself, so slots 0, 0 and 1 are checked.
                        indexGhostMin = indexGhost;
                    }

                    if (indexGhostMax >= STRONG_GHOST_POS_X.GetLength(0))
                    {
                        // At the right edge (index 8), slots 7, 8 and 8 are checked.
                        indexGhostMax = indexGhost;
                    }

                    //のぞうれんが作成されている場合
                    if (_listStrongGhost[indexGhost] != null ||
                        _listStrongGhost[indexGhostMin] != null ||
                        _listStrongGhost[indexGhostMax] != null)
                    {
                        //作成しない判定にする
                        flgCreate = true;
                    }
                }

                //作成しない場合、作る判定になるまで繰り返す
            } while (flgCreate);

            //作る判定になった場合、Enemyを作る
            GameObject enemyObj = createChara(enemyID, posX, posY);

            //のぞうれんの場合
            if (indexGhost != -1)
            {
                //のぞうれんのリストに入れる
                _listStrongGhost[indexGhost] = enemyObj;
            }
        }
        //ボス戦(ランダムで作る)
        else if (command == GM_EnemyList.COMMAND.E_BOSS_RND)
        {
            //ボス戦状態にする
            _state = STATE.BOSS_BATTLE;
            // The state is always set to BOSS_BATTLE, even if the draw picks a king, because this
            // branch does not inspect the drawn ID.
            _flgStateChange = true;

            GM_EnemyList.RANDOM random = (GM_EnemyList.RANDOM)(int)p1;
            float posX = (float)p2;
            float posY = (float)p3;

            GM_EnemyList.ENEMY enemyID = _clsEnemyList.getRandomEnemy(random);
            createChara(enemyID, posX, posY);
        }
        //ブロック
        else if (command == GM_EnemyList.COMMAND.BLOCK)
        {
            GM_EnemyList.BLOCK block = (GM_EnemyList.BLOCK)(int)p1;
            // Replaces any current block. The command returns true, so the do-while immediately
            // reads row 0 of the new block in the same frame.
            _block = _clsEnemyList.getBlock(block);

            //ブロック情報の配列番地を0にする
            _indexBlock = 0;
        }
        //開始
        else if (command == GM_EnemyList.COMMAND.START)
        {
            //開始に切り替える
            _state = STATE.START;
            // update_Start will switch back to SPAWN on the next update. Until then no more rows
            // run.
            _flgStateChange = true;

            //falseを返して抜ける
            result = false;
        }
        //待機
        else if (command == GM_EnemyList.COMMAND.WAIT)
        {
            //待機時間を設定する
            _timeStart = (Time.time - (elapsedTime - _timeWait));
            // Here p1 must be a boxed float giving the wait in seconds.
            _timeWait = (float)p1;

            //falseを返して抜ける
            result = false;
        }
        //待機クリア
        else if (command == GM_EnemyList.COMMAND.WAIT_CLEAR)
        {
            //待機時間をリセットして、falseを返して抜ける
            _timeStart = (Time.time - (elapsedTime - _timeWait));
            // A zero wait means the next batch runs once _listEnemy is empty. The rebased
            // _timeStart is then replaced at that point through the elapsed-time assignment in
            // update_Spawn.
            _timeWait = 0.0f;
            result = false;
        }
        //待機(警告付き)
        else if (command == GM_EnemyList.COMMAND.WAIT_WARNING)
        {
            //警告に切り替える
            _state = STATE.WARNING;
            _flgStateChange = true;

            //開始時間を現在の時間をセットする
            //待機時間は0をセットする
            _timeStart = Time.time;
            // The timer restarts at the warning, and the later zero-wait check will wait for the
            // field to clear.
            _timeWait = 0.0f;

            //falseを返して抜ける
            result = false;
        }
        //Loop1開始
        else if (command == GM_EnemyList.COMMAND.LOOP1_START)
        {
            //Loop1の開始地点を設定する
            _indexLoop1Start = _indexEnemyList;
            // The loop's start is this command's own row in the stage table. The count restarts
            // each time the row is executed, so a Loop2 nested in Loop1 gets a fresh count on
            // every outer pass.
            _countLoop1 = 0;
        }
        //Loop2開始
        else if (command == GM_EnemyList.COMMAND.LOOP2_START)
        {
            //Loop2の開始地点を設定する
            _indexLoop2Start = _indexEnemyList;
            _countLoop2 = 0;
        }
        //Loop1終了
        else if (command == GM_EnemyList.COMMAND.LOOP1_END)
        {
            // p1 is a boxed int repeat count. 0 means repeat forever.
            int num = (int)p1;

            //無限ループの場合
            if (num == 0)
            {
                //Loop1の開始地点に戻す
                _indexEnemyList = _indexLoop1Start;
            }
            //無限ループではない場合
            else
            {
                //Loop1の実行回数を増やす
                _countLoop1++;

                //最後まで実行していない場合
                if (_countLoop1 < num)
                {
                    //Loop1の開始地点に戻す
                    _indexEnemyList = _indexLoop1Start;
                }
            }
        }
        //Loop2終了
        else if (command == GM_EnemyList.COMMAND.LOOP2_END)
        {
            // Works exactly like LOOP1_END, using the separate Loop2 start and counter, so the two
            // loops can nest.
            int num = (int)p1;

            //無限ループの場合
            if (num == 0)
            {
                //Loop2の開始地点に戻す
                _indexEnemyList = _indexLoop2Start;
            }
            //無限ループではない場合
            else
            {
                //Loop2の実行回数を増やす
                _countLoop2++;

                //最後まで実行していない場合
                if (_countLoop2 < num)
                {
                    //Loop2の開始地点に戻す
                    _indexEnemyList = _indexLoop2Start;
                }
            }
        }
        //処理を終了する
        //プレイヤーが死んだ時に処理を終了する場合と区別する
        else if (command == GM_EnemyList.COMMAND.END)
        {
            //終了に切り替える
            _state = STATE.CLEAR;
            // CLEAR marks a scripted finish. No handler leaves it, so no further rows run.
            _flgStateChange = true;

            //falseを返して抜ける
            result = false;
        }
        //生成を停止する
        else if (command == GM_EnemyList.COMMAND.STOP)
        {
            //停止に切り替える
            _state = STATE.STOP;
            // STOP keeps every cursor and timer. startSpawn later resumes at the next stage row.
            _flgStateChange = true;

            //falseを返して抜ける
            result = false;
        }

        //普通終了(trueを返却して、コマンドを続行する)
        return result;
    }

    //********** Enemyを生成する **********
    public GameObject createChara(GM_EnemyList.ENEMY enemyID, float x, float y)
    {
        // Instantiates the prefab for the ID and initialises its GM_Enemy at (x, y). Every enemy,
        // whether scripted or created by outside callers, is registered in _listEnemy, so update
        // advances it and removes it.
        GameObject pf = getEnemyPrefab(enemyID);
        GameObject newEnemy = Instantiate(pf);
        GM_Enemy scriptEnemy = newEnemy.GetComponent<GM_Enemy>();
        scriptEnemy.init(x, y);

        //Enemyリストに登録する
        _listEnemy.Add(newEnemy);

        // The object is returned so that setCommand can record strong ghosts in their slots.
        return newEnemy;
    }

    //percentの確率でtrueを返却する
    private bool judgeCreate(float percent)
    {
        // Random.Range with float bounds can return 0 or 100. A percent of 0 therefore never gives
        // true, and 30 gives true about 30% of the time.
        return (Random.Range(0.0f, 100.0f) < percent);
    }

    //********** 攻撃 **********
    //攻撃を作る
    public void addAttack(GameObject prefabAttack, float posX, float posY, float speed, float rot)
    {
        //EnemyAttackを作る
        GameObject attack = Instantiate(prefabAttack);
        // Attacks are parented here and again every frame in update. They are registered in
        // _listEnemyAttack so that update advances and destroys them.
        attack.transform.parent = this.transform;
        attack.GetComponent<GM_EnemyAttack>().init(posX, posY, speed, rot);

        //リストに追加する
        _listEnemyAttack.Add(attack);
    }

    //********** スポーン **********
    //スポーンを開始する
    public void startSpawn()
    {
        //生成に切り替える
        _state = STATE.SPAWN;
        // Sets the state to SPAWN from any state. Since the cursors are untouched, the script
        // continues from where it last stopped.
        _flgStateChange = true;
    }
}
