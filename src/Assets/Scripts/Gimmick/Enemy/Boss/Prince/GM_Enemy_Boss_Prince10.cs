/*
 * Runs a boss through the same timed phases as the stage-one prince: entrance, six-second aimed
 * barrage, pause, then teleport hops that end at the top slot before shooting again. When the boss
 * leaves WAIT, it picks one of two four-row position tables at random. MOVE_IN then counts the
 * index from 3 down to 0, and MOVE_WAIT teleports the boss to each row in turn. The row at index 1
 * takes the player's current x instead of the table's. Timings are shorter than the stage-one
 * version, and the burst fired when leaving WAIT is faster than the bursts fired on each hop.
 * Crystals spawn next to two magic squares throughout the fight, and death plays effects and
 * restores the player's speed after a delay.
 */
using UnityEngine;

/// <summary>
/// 王子ボス敵：１０面の敵
/// </summary>
public class GM_Enemy_Boss_Prince10 : GM_Enemy
{
    /// <summary>
    /// 行動の種類
    /// </summary>
    public enum ACTION
    {
        IN,             // 登場
        SHOOT,          // 狙い撃ち
        WAIT,           // 狙い撃ち後の待機
        MOVE_OUT,       // 高速移動前
        MOVE_WAIT,      // 高速移動待機
        MOVE_IN,        // 高速移動開始
        MOVE_ATTACK,    // 高速移動（攻撃により）
    }

    /// <summary>
    /// Y step subtracted on each update call during the entrance.
    /// </summary>
    private const float MOVE_SPEED       = 0.05f;       // ボスの移動速度
    /// <summary>
    /// The boss stops here after the entrance, and its y is snapped to this value.
    /// </summary>
    private const float STOP_POS_Y       = 3.3f;        // 登場後の停止位置

    private const float SHOOT_TIME       = 6f;          // 射撃時間
    private const float WAIT_TIME        = 2f;          // 射撃待機
    private const float MOVE_OUT_TIME    = 0.08f;       // 移動開始（消失アニメ）
    /// <summary>
    /// A shorter gap while vanished than the 0.4 s of the stage-one boss.
    /// </summary>
    private const float MOVE_WAIT_TIME   = 0.3f;        // 移動待機時間
    private const float MOVE_IN_TIME     = 0.08f;       // 移動開始（出現アニメ）
    /// <summary>
    /// Time the boss stays at each hop point before vanishing again.
    /// </summary>
    private const float MOVE_ATTACK_TIME = 0.1f;        // 移動モーション終了

    private const float DEAD_TIME        = 2.7f;        // 消滅までの時間

    /// <summary>
    /// Speed of the burst fired when leaving WAIT.
    /// </summary>
    private const float ATTACK_SPEED     = 0.18f;       // 飛び散る攻撃の速度
    /// <summary>
    /// Slower speed used for the bursts fired on arrival at each hop point.
    /// </summary>
    private const float ATTACK_SPEED_MOVE     = 0.12f;  // 飛び散る攻撃の速度

    /// <summary>
    /// One aimed shot per 0.12 s while in SHOOT, with leftover time carried over.
    /// </summary>
    private const float FIRE_TIME        = 0.12f;       // 攻撃弾発射時間
    private const float FIRE_RANDOM_ROT  = 30f;         // 攻撃弾のランダムの回転値

    private const float SPAWN_TIME       = 0.8f;        // 発生間隔時間

    /// <summary>
    /// Muzzle offset, used both to place shots and to aim them from that point.
    /// </summary>
    private readonly Vector2 SPAWN_FIRE_POS       = new Vector2(  0f, -0.4f);        // 狙い撃つ発射位置

    private readonly float[,] SPAWN_MOVE_ATTACK_POS   = new float[,] {
                                                                {   0f,   0f },
                                                                { 0.5f,   0f },
                                                                {-0.5f,   0f },
                                                                {   1f,   0f },
                                                                {  -1f,   0f }, };

    /// <summary>
    /// Two magic-square positions; crystals appear 0.3 below each.
    /// </summary>
    private readonly float[,] SPAWN_ZAKO_POS          = new float[,] {
                                                                { -2.8f,   2f},
                                                                {  2.8f,   2f} };

    /// <summary>
    /// 目標位置テーブル
    /// </summary>
    private readonly float[,] MOVE_POS_A              = new float[,] {
                                                                {   0f,   3.3f },
                                                                { 2.1f,   2.2f},
                                                                {   0f,   1.1f},
                                                                { 2.1f,     0f}, };

    /// <summary>
    /// The two tables share rows 0 to 2 and differ only in the last row's x, so the first hop lands
    /// at the right or left edge; row 1's x is overridden by the player's x.
    /// </summary>
    private readonly float[,] MOVE_POS_B              = new float[,] {
                                                                {   0f,   3.3f },
                                                                { 2.1f,   2.2f},
                                                                {   0f,   1.1f},
                                                                {-2.1f,     0f}, };

    public GameObject _objBody;                     // ボス
    public GameObject _objShadow;                   // 影

    public GameObject _objDeadEF00;                 // 消滅エフェクト
    public GameObject _objDeadEF01;                 // 消滅エフェクト

    public GameObject _pfAttack;                    // 攻撃プレファブ
    public GameObject _pfMagicSquare;               // 魔法陣プレファブ

    public GameObject _pfResetAttack;               // 消滅時攻撃制御プレファブ

    private ACTION _action;                         // 向こ舞う
    private float _stopTime;                        // 停止時間
    private float _attackTime;                      // 攻撃時間
    private float _spawnTime;                       // 発生時間
    /// <summary>
    /// Counts down from 3 to 0 through the chosen table; 0 means the next MOVE_IN switches to
    /// SHOOT.
    /// </summary>
    private int _indexMovePos;                      // 移動位置テーブルのインデックス

    /// <summary>
    /// Null until the first WAIT ends; the first MOVE_IN after the entrance goes straight to SHOOT
    /// without reading it, because the index is 0.
    /// </summary>
    private float[,] _tableMovePos;                 // 移動位置の参照テーブル

    /// <summary>
    /// Created at the end of the entrance and destroyed in setDeadAnime.
    /// </summary>
    private GameObject[] _listMagicSquare;          // 魔法陣

    private GM_EnemyManager _clsEnemy;              // 敵管理
    private GM_BossStatus _clsStatusUI;             // ステータスUI

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="x">横位置</param>
    /// <param name="y">縦位置</param>
    public override void init(float x, float y)
    {
        base.init(x, y);

        _action = ACTION.IN;            // 行動を登場に
        _attackTime = Time.time;      // 攻撃時間をリセット

        Collider2D col = GetComponent<Collider2D>();
        // The collider stays off until the entrance ends.
        col.enabled = false;

        // コンポーネント取得
        GameObject objEnemy = GameObject.Find("objEnemy");
        _clsEnemy = objEnemy.GetComponent<GM_EnemyManager>();

        GameObject objUI = GameObject.Find("BossStatus");
        _clsStatusUI = objUI.GetComponent<GM_BossStatus>();

        // The health display starts from the current life and is refreshed on each update.
        _clsStatusUI.init(_life);
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    /// <param name="move">条件移動量</param>
    public override void update(float move)
    {
        base.update(move);

        // While DEAD, neither action handlers nor crystal spawning run.
        if (_state != STATE.DEAD)
        {
            switch (_action)
            {
                // 登場
                case ACTION.IN:
                    update_ActionIn();
                    break;
                // 攻撃
                case ACTION.SHOOT:
                    update_ActionShoot();
                    break;
                // 停止
                case ACTION.WAIT:
                    update_ActionWait();
                    break;
                // 移動開始
                case ACTION.MOVE_OUT:
                    update_ActionMoveOut();
                    break;
                // 移動待機
                case ACTION.MOVE_WAIT:
                    update_ActionMoveWait();
                    break;
                // 移動開始
                case ACTION.MOVE_IN:
                    update_ActionMoveIn();
                    break;
                // 移動攻撃
                case ACTION.MOVE_ATTACK:
                    update_ActionMoveAttack();
                    break;
            }

            // 登場中以外は敵を発生させる
            if (_action != ACTION.IN)
            {
                // Spawning continues during every post-entrance phase.
                update_ActionSpawn();
            }
        }

        changePositionZ();

        // ステータスの更新
        _clsStatusUI.update(_life);
    }

    /// <summary>
    /// 移動更新処理
    /// </summary>
    /// <param name="move">条件移動量</param>
    protected override void updateMove(float move)
    {
    }

    /// <summary>
    /// 死亡時の更新処理
    /// </summary>
    /// <param name="move">条件移動量</param>
    protected override void updateDead(float move)
    {
        // Resets the tint to white on each call while dying.
        setColor(1f, 1f, 1f);

        // 一定時間で削除
        if (Time.time - _timeState >= DEAD_TIME)
        {
            // Flags the object for deletion after DEAD_TIME, then closes the status UI and
            // releases the player.
            _flgDel = true;

            _clsStatusUI.end();

            GameObject objPlayer = GameObject.Find("objPlayer");
            GM_PlayerManager clsPlayer = objPlayer.GetComponent<GM_PlayerManager>();

            clsPlayer.setSpeed_Normal();
        }
    }

    /// <summary>
    /// 行動「登場」更新処理
    /// </summary>
    private void update_ActionIn()
    {
        movePosition(0, -MOVE_SPEED);

        if ( transform.position.y <= STOP_POS_Y )
        {
            // Going to MOVE_IN with index 0 means the next MOVE_IN pass starts the first barrage.
            _action = ACTION.MOVE_IN;

            _stopTime = Time.time;

            _attackTime = Time.time;
            // The spawn timer starts at the stop, so the first crystals appear 0.8 s later.
            _spawnTime = Time.time;
            _indexMovePos = 0;

            setPositionY(STOP_POS_Y);

            GameObject objPlayer = GameObject.Find("objPlayer");
            GM_PlayerManager clsPlayer = objPlayer.GetComponent<GM_PlayerManager>();

            // The player is stopped during the fight; updateDead restores normal speed.
            clsPlayer.setSpeed_Stop();

            Collider2D col = GetComponent<Collider2D>();
            col.enabled = true;

            // 魔法陣生成
            int num = SPAWN_ZAKO_POS.GetLength(0);

            _listMagicSquare = new GameObject[num];

            for (int ii = 0; ii < num; ii++)
            {
                GameObject objSquare = GameObject.Instantiate(_pfMagicSquare);
                // Squares are placed at the fixed spawn points with z 700.
                objSquare.transform.position = new Vector3(SPAWN_ZAKO_POS[ii, 0], SPAWN_ZAKO_POS[ii, 1], 700f);

                _listMagicSquare[ii] = objSquare;
            }
        }
    }

    /// <summary>
    /// 行動「攻撃」更新処理
    /// </summary>
    private void update_ActionShoot()
    {
        // 時間で指定数攻撃弾発射
        float atkTime = Time.time - _attackTime;

        // At most one shot per call. Excess time carries over: after 0.15 s, _attackTime becomes
        // now minus 0.03, so the next shot comes 0.09 s later.
        if (atkTime >= FIRE_TIME)
        {
            Vector3 posPlayer = GameObject.Find("objPlayer").transform.position;

            // プレイヤーの方向に打つ
            float distX = (posPlayer.x - transform.position.x) - SPAWN_FIRE_POS.x;
            float distY = (posPlayer.y - transform.position.y) - SPAWN_FIRE_POS.y;

            // Angle from the muzzle to the player in radians, converted to degrees before the
            // random spread is added.
            float angle = Mathf.Atan2(distY, distX);
            float angleD = angle * Mathf.Rad2Deg;
            float angleRand = Random.Range(-FIRE_RANDOM_ROT, FIRE_RANDOM_ROT);
            float dir = angleD + angleRand;

            // 生成
            GameObject obj;
            obj = _clsEnemy.createChara(GM_EnemyList.ENEMY.BOSS_PRINCE_FIRE_00, transform.position.x + SPAWN_FIRE_POS.x, transform.position.y + SPAWN_FIRE_POS.y);

            GM_Enemy_Fire00 script = obj.GetComponent<GM_Enemy_Fire00>();
            // The projectile receives its heading in degrees.
            script.setDirection(dir);

            // 残り時間で編集
            _attackTime = Time.time - (atkTime - FIRE_TIME);
        }

        // 一定時間で狙い撃ち
        if (Time.time - _stopTime >= SHOOT_TIME)
        {
            // The barrage ends 6 s after MOVE_IN reset _stopTime.
            _action = ACTION.WAIT;
            _stopTime = Time.time;
        }

    }

    /// <summary>
    /// 行動「停止」更新処理
    /// </summary>
    private void update_ActionWait()
    {
        // 一定時間で移動
        if (Time.time - _stopTime >= WAIT_TIME)
        {
            _action = ACTION.MOVE_OUT;
            _stopTime = Time.time;

            // 移動位置の参照テーブルを取り出す
            int kind = Random.Range(0, 2);

            switch (kind)
            {
                case 0:
                default:
                    _tableMovePos = MOVE_POS_A;
                    break;
                case 1:
                    _tableMovePos = MOVE_POS_B;
                    break;
            }

            // The hop chain starts at row 3, the only row that differs between the tables.
            _indexMovePos = _tableMovePos.GetLength(0) - 1;

            int num = SPAWN_MOVE_ATTACK_POS.GetLength(0);

            for (int ii = 0; ii < num; ii++)
            {
                // The leaving burst uses the faster ATTACK_SPEED, fired from the shooting
                // position.
                _clsEnemy.addAttack(_pfAttack, transform.position.x + SPAWN_MOVE_ATTACK_POS[ii, 0], transform.position.y + SPAWN_MOVE_ATTACK_POS[ii, 1], ATTACK_SPEED, 270f);
            }

            Collider2D col = GetComponent<Collider2D>();
            // No collisions while the boss is vanished; MOVE_IN re-enables the collider.
            col.enabled = false;

            Animator anim = _objBody.GetComponent<Animator>();
            anim.SetBool("flgMove", true);

            GameObject objSE = GameObject.Find("audioSE");
            GM_AudioSE script = objSE.GetComponent<GM_AudioSE>();
            script.play(GM_AudioSE.KIND.ENEMY_BOSS_FAST_MOVE_00);
        }
    }

    /// <summary>
    /// 行動「攻撃時移動開始」更新処理
    /// </summary>
    private void update_ActionMoveOut()
    {
        // 一定時間で移動
        if (Time.time - _stopTime >= MOVE_OUT_TIME)
        {
            _action = ACTION.MOVE_WAIT;
            _stopTime = Time.time;

            // The shadow is hidden while the boss is gone.
            _objShadow.SetActive(false);
        }
    }

    /// <summary>
    /// 行動「攻撃時移動待機」更新処理
    /// </summary>
    private void update_ActionMoveWait()
    {
        // 一定時間で停止
        if (Time.time - _stopTime >= MOVE_WAIT_TIME)
        {
            _action = ACTION.MOVE_IN;
            _stopTime = Time.time;

            float posX = _tableMovePos[_indexMovePos, 0];

            // Worked route for table B: rows 3, 2, 1, 0 place the boss at (-2.1, 0), (0, 1.1),
            // (player x, 2.2), then (0, 3.3), where it shoots.
            if (_indexMovePos == 1)
            {
                Vector3 posPlayer = GameObject.Find("objPlayer").transform.position;
                posX = posPlayer.x;
            }

            float posY = _tableMovePos[_indexMovePos, 1];

            setPosition(posX, posY);

            Animator anim = _objBody.GetComponent<Animator>();
            anim.SetBool("flgMove", false);

            _objShadow.SetActive(true);

            GameObject objSE = GameObject.Find("audioSE");
            GM_AudioSE script = objSE.GetComponent<GM_AudioSE>();
            script.play(GM_AudioSE.KIND.ENEMY_BOSS_FAST_MOVE_00);
        }
    }

    /// <summary>
    /// 行動「攻撃時移動開始」更新処理
    /// </summary>
    private void update_ActionMoveIn()
    {
        // 一定時間経過したら
        if ( Time.time - _stopTime >= MOVE_IN_TIME )
        {
            // No mirroring happens here; the side of the first hop comes only from the random
            // table choice in WAIT.
            if (_indexMovePos == 0)
            {
                _action = ACTION.SHOOT;
            }
            else
            {
                _action = ACTION.MOVE_ATTACK;
                _indexMovePos--;

                if (_indexMovePos < 0)
                {
                    _indexMovePos = 0;
                }

                int num = SPAWN_MOVE_ATTACK_POS.GetLength(0);

                for (int ii = 0; ii < num; ii++)
                {
                    // Arrival bursts use the slower ATTACK_SPEED_MOVE.
                    _clsEnemy.addAttack(_pfAttack, transform.position.x + SPAWN_MOVE_ATTACK_POS[ii, 0], transform.position.y + SPAWN_MOVE_ATTACK_POS[ii, 1], ATTACK_SPEED_MOVE, 270f);
                }
            }

            _stopTime = Time.time;

            // Resetting _attackTime delays the first aimed shot by one FIRE_TIME after SHOOT
            // begins.
            _attackTime = Time.time;

            Collider2D col = GetComponent<Collider2D>();
            col.enabled = true;
        }
    }

    /// <summary>
    /// 行動「攻撃時移動攻撃」更新処理
    /// </summary>
    private void update_ActionMoveAttack()
    {
        // 一定時間で移動
        if (Time.time - _stopTime >= MOVE_ATTACK_TIME)
        {
            // After 0.1 s at a hop point, the boss vanishes toward the next row, which MOVE_IN has
            // already selected.
            _action = ACTION.MOVE_OUT;
            _stopTime = Time.time;
            _attackTime = Time.time;

            Collider2D col = GetComponent<Collider2D>();
            col.enabled = false;

            Animator anim = _objBody.GetComponent<Animator>();
            anim.SetBool("flgMove", true);

            GameObject objSE = GameObject.Find("audioSE");
            GM_AudioSE script = objSE.GetComponent<GM_AudioSE>();
            script.play(GM_AudioSE.KIND.ENEMY_BOSS_FAST_MOVE_00);
        }
    }

    /// <summary>
    /// 行動中のザコ発生更新処理
    /// </summary>
    private void update_ActionSpawn()
    {
        // 一定時間で敵発生
        float spawnTime = Time.time - _spawnTime;

        // Excess time over SPAWN_TIME carries into the next wave, which places one crystal below
        // each square.
        if (spawnTime >= SPAWN_TIME)
        {
            // クリスタル出現
            int num = SPAWN_ZAKO_POS.GetLength(0);

            for (int ii = 0; ii < num; ii++)
            {
                _clsEnemy.createChara(GM_EnemyList.ENEMY.BOSS_CRYSTAL_11, SPAWN_ZAKO_POS[ii, 0], SPAWN_ZAKO_POS[ii, 1] - 0.3f);
            }

            _spawnTime = Time.time - (spawnTime - SPAWN_TIME);
        }
    }

    /// <summary>
    /// カラー設定
    /// </summary>
    /// <param name="r">赤</param>
    /// <param name="g">緑</param>
    /// <param name="b">青</param>
    protected override void setColor(float r, float g, float b)
    {
        SpriteRenderer sprite = _objBody.GetComponent<SpriteRenderer>();
        // Alpha is always set to 1.
        sprite.material.color = new Color(r, g, b, 1f);
    }

    /// <summary>
    /// 消滅処理開始
    /// </summary>
    protected override void setDeadAnime()
    {
        // Rotation is cleared before the death triggers start.
        setRotation(0f);

        // 消滅エフェクト再生
        Animator anim00;
        Animator anim01;

        anim00 = _objBody.GetComponent<Animator>();
        anim00.SetTrigger("trgDead");

        anim00 = _objDeadEF00.GetComponent<Animator>();
        anim00.SetTrigger("trgPlay");

        anim01 = _objDeadEF01.GetComponent<Animator>();
        anim01.SetTrigger("trgPlay");

        // 攻撃リセット
        GameObject objReset = GameObject.Instantiate(_pfResetAttack);
        // The reset-attack object is placed at the boss's final position, with both remaining
        // arguments 0.
        GM_PlayerAttack script = objReset.GetComponent<GM_PlayerAttack>();
        script.init(transform.position, 0f, 0f);

        // 魔方陣削除
        int num = _listMagicSquare.GetLength(0);

        // Destroys the magic squares made when the entrance ended.
        for (int ii = 0; ii < num; ii++)
        {
            Destroy(_listMagicSquare[ii]);
        }

        // SE再生
        GameObject objSE = GameObject.Find("audioSE");
        GM_AudioSE clsSE = objSE.GetComponent<GM_AudioSE>();
        // Plays the death sound after the effects and cleanup.
        clsSE.play(GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00);
    }
}
