/*
 * Runs a boss as a timed cycle, with update() sending each frame's work to the handler for the
 * current _action. The boss descends with its collider off. On reaching its stop height it halts
 * the player, becomes hittable and drops a wave of minions. It then repeats: wait in SHOOT, wind
 * up, tackle toward the player, pause at the wall it hits, glide back and spawn another wave. Most
 * steps keep their start time in _stopTime. Dying restores the player's speed and closes the boss
 * status UI that init() opened.
 */
using UnityEngine;

public class GM_Enemy_Boss_Serpent00 : GM_Enemy
{
    private const float ATTACK_TIME = 3.0f;     // 攻撃時間.
    private const float MOVE_SPEED = 0.05f; // 移動速度.
    private const float STOP_POS_Y = 2.8f;  // 停止位置Y.
    private const float SHOOT_TIME = 5.0f;  // 撃つ頻度.
    private const float TACKLE_START_TIME = 2.0f;   // タックル開始まで.
    private const float TACKLE_WAIT_TIME = 0.5f;    // タックル待機時間.
    
    private const float TACKLE_SPEED = 0.1f;    // タックル速度.
    /// <summary>
    /// Tackle boundary: the tackle ends at x = ±3.0 or y = -2.5, and the boss is clamped onto that
    /// line.
    /// </summary>
    private const float TACKLE_WAIT_POS_X = 3.0f;   // タックル待機X.
    private const float TACKLE_WAIT_POS_Y = -2.5f;  // タックル待機Y.

    private const float DEAD_TIME = 2.7f;   // 死亡演出時間.

    public GameObject _objBody;     // 胴体.
    public GameObject _objDeadEF00;  // 死ぬときのエフェクト.
    public GameObject _objDeadEF01; // 死ぬときのエフェクト.
    public GameObject _pfResetAttack;   // ターゲット消去弾.

    // 出現位置.
    private readonly float[,] SPAWN_POS = { { 3.3f, 6.5f }, { 2.55f, 6.5f }, { 1.8f, 6.5f }, { -1.8f, 6.5f }, { -2.55f, 6.5f }, { -3.3f, 6.5f } };

    // 行動.
    public enum ACTION {
        IN,
        SHOOT,
        TACKLE_START,
        TACKLE_ATTACK,
        TACKLE_WAIT,
        TACKLE_RETURN,
    }

    /// <summary>
    /// Order of steps is IN, then SHOOT, TACKLE_START, TACKLE_ATTACK, TACKLE_WAIT, TACKLE_RETURN
    /// and back to SHOOT. IN happens only once.
    /// </summary>
    private ACTION _action;
    private float _shootVec;     // 撃つ方向.
    /// <summary>
    /// Time.time at which the current timed step began; SHOOT, TACKLE_START and TACKLE_WAIT compare
    /// elapsed time against it.
    /// </summary>
    private float _stopTime;    // 停止時間.
    private GM_EnemyManager _clsEnemy;  // 敵管理.
    private GM_BossStatus _clsStatusUI; //　ボスのステータスUI.

    // 初期化.
    public override void init(float x, float y)
    {
        base.init(x, y);
        _action = ACTION.IN;
        _shootVec = 1.0f;
        // The boss cannot be hit while entering; update_ActionIn() switches the collider on once
        // it reaches its stop height.
        GetComponent<Collider2D>().enabled = false; // 当たり判定無効.

        // Both objects are looked up by scene name; if either is missing, GameObject.Find returns
        // null and the GetComponent call throws.
        _clsEnemy = GameObject.Find("objEnemy").GetComponent<GM_EnemyManager>();
        _clsStatusUI = GameObject.Find("BossStatus").GetComponent<GM_BossStatus>();
        // The status UI starts from _life as it stands after base.init(), and update() refreshes
        // it each frame.
        _clsStatusUI.init(_life);
    }

    // 更新.
    public override void update(float move)
    {
        base.update(move);
        // Once dead, the action steps stop, but the Z adjustment and the status UI update below
        // still run on every call.
        if (_state != STATE.DEAD)
        {
            switch (_action)
            {
                case ACTION.IN:
                    update_ActionIn();
                    break;

                case ACTION.SHOOT:
                    update_ActionShoot();
                    break;

                case ACTION.TACKLE_START:
                    update_ActionTackleStart();
                    break;

                case ACTION.TACKLE_ATTACK:
                    update_ActionTackleAttack();
                    break;

                case ACTION.TACKLE_WAIT:
                    update_ActionTackleWait();
                    break;

                case ACTION.TACKLE_RETURN:
                    update_ActionTackleReturn();
                    break;

                default:
                    break;
            }
            
        }

        // Zの位置調整.
        changePositionZ();

        // ステータスの更新.
        _clsStatusUI.update(_life);
    }

    // 通常時の動き.
    protected override void updateMove(float move)
    {
        
    }

    // 死んでる時の動き.
    protected override void updateDead(float move)
    {
        setColor(1.0f, 1.0f, 1.0f); // 元の色に戻す.

        // Once DEAD_TIME (2.7 s) has passed since _timeState, the boss flags itself for deletion,
        // closes the status UI and gives back the player speed stopped in update_ActionIn().
        if ((Time.time - _timeState)>= DEAD_TIME)
        {
            _flgDel = true;
            _clsStatusUI.end(); // ステータスUI終了.

            GameObject obj = GameObject.Find("objPlayer");
            obj.GetComponent<GM_PlayerManager>().setSpeed_Normal(); // プレイヤーの速さを元に戻す.
        }
    }

    // 動作(IN).
    void update_ActionIn()
    {
        // Falls 0.05 per update. The first update at or below y 2.8 snaps it to exactly 2.8, so
        // any overshoot is dropped.
        movePosition(0.0f, -MOVE_SPEED);
        if(transform.position.y <= STOP_POS_Y)
        {
            _action = ACTION.SHOOT;
            _shootVec = 1.0f;
            _stopTime = Time.time;
            setPositionY(STOP_POS_Y);

            GameObject obj = GameObject.Find("objPlayer");
            // The player stays stopped for the rest of the fight; only updateDead() sets normal
            // speed again.
            obj.GetComponent<GM_PlayerManager>().setSpeed_Stop();   // プレイヤーの速さを「ゼロ」にする.

            GetComponent<Collider2D>().enabled = true;  // 当たり判定を有効にする.

            this.spawnZako();    // 雑魚の出現.
        }
    }

    // 動作(SHOOT).
    void update_ActionShoot()
    {
        // SHOOT lasts SHOOT_TIME (5 s). The body animator then runs at 4x speed as a wind-up
        // through TACKLE_START and TACKLE_ATTACK, until update_ActionTackleAttack() resets it.
        if((Time.time - _stopTime)>= SHOOT_TIME)
        {
            _action = ACTION.TACKLE_START;
            _stopTime = Time.time;
            _objBody.GetComponent<Animator>().speed = 4.0f;
        }
        
    }

    // 動作(TACKLE_START).
    void update_ActionTackleStart()
    {
        if ((Time.time - _stopTime) >= TACKLE_START_TIME)
        {
            _action = ACTION.TACKLE_ATTACK;
            // Snapping to centre before aiming means every tackle starts from (0, 2.8), whatever
            // drift the body had.
            setPosition(0.0f, STOP_POS_Y);


            // プレイヤーの角度を求める.

            //プレイヤーの現在座標を取得.
            Vector3 pos = GameObject.Find("objPlayer").transform.position;

            //Enemyから見たプレイヤーの角度を求める.

            //プレイヤーと敵のx距離を求める.
            float vec_x = pos.x - this.transform.position.x;

            //プレイヤーと敵のy距離を求める.
            float vec_y = pos.y - this.transform.position.y;

            //プレイヤーと敵のx,y距離から攻撃ベクトルを求める.
            float atan = Mathf.Atan2(vec_y, vec_x);

            // ラジアンを角度に変換
            float degree = atan * Mathf.Rad2Deg;

            // 0～360でおさめる.
            if (degree < 0)
            {
                // Atan2 yields -180 to 180 degrees, so only negative angles are shifted. With the
                // player straight below, e.g. at (0, -2.5), the angle is -90, stored as 270.
                degree = degree % 360 + 360;
            }
            else if (degree >= 360)
            {
                degree %= 360;
            }

            // ラジアンに戻す.
            atan = degree * Mathf.Deg2Rad;

            // The tackle step is 0.1 per update in the player's direction; for 270 degrees the
            // step is about (0, -0.1).
            _moveVec.x = TACKLE_SPEED * Mathf.Cos(atan);
            _moveVec.y = TACKLE_SPEED * Mathf.Sin(atan);
        }
    }

    // 動作(TACKLE_ATTACK).
    void update_ActionTackleAttack()
    {
        // The boss moves every update until it crosses a bound. The floor is checked before either
        // side wall, so only the axis checked first is clamped.
        this.addPosition(_moveVec.x, _moveVec.y);

        bool flg = false;   // タックル終了.

        // 位置の判定.
        if(transform.position.y <= TACKLE_WAIT_POS_Y)
        {
            flg = true;
            setPositionY(TACKLE_WAIT_POS_Y);
        }
        else if (transform.position.x <= -TACKLE_WAIT_POS_X)
        {
            flg = true;
            setPositionX(-TACKLE_WAIT_POS_X);
        }
        else if(transform.position.x >= TACKLE_WAIT_POS_X)
        {
            flg = true;
            setPositionX(TACKLE_WAIT_POS_X);
        }

        // 攻撃終了.
        if(flg)
        {
            // The tackle ends here and the animator returns to normal speed for the half-second
            // pause.
            _action = ACTION.TACKLE_WAIT;
            _stopTime = Time.time;
            _objBody.GetComponent<Animator>().speed = 1.0f;
        }
    }

    // 動作(TACKLE_WAIT).
    void update_ActionTackleWait()
    {
        if ((Time.time - _stopTime) >= TACKLE_WAIT_TIME)
        {
            _action = ACTION.TACKLE_RETURN;

            // 角度を求める.
            float vec_x = -transform.position.x;
            // Heads from the clamped stop point back to the centre (0, 2.8). From (3.0, -2.5) the
            // vector is (-3.0, 5.3), about 6.09 long, so about 122 updates at 0.05 each.
            float vec_y = STOP_POS_Y - transform.position.y;
            float atan = Mathf.Atan2(vec_y, vec_x);

            // ラジアンを角度に変換
            float degree = atan * Mathf.Rad2Deg;

            // 0～360でおさめる.
            if (degree < 0)
            {
                degree = degree % 360 + 360;
            }
            else if (degree >= 360)
            {
                degree %= 360;
            }

            // ラジアンに戻す.
            atan = degree * Mathf.Deg2Rad;
            // Returns at MOVE_SPEED (0.05), half the tackle speed.
            _moveVec.x = MOVE_SPEED * Mathf.Cos(atan);
            _moveVec.y = MOVE_SPEED * Mathf.Sin(atan);
        }
    }

    // 動作(TACKLE_RETURN).
    void update_ActionTackleReturn()
    {
        this.addPosition(_moveVec.x, _moveVec.y);

        // Only height decides arrival; the snap to (0, 2.8) then removes any leftover x offset.
        // The snap also flips _shootVec and restarts the SHOOT timer before the next wave.
        if(transform.position.y >= STOP_POS_Y)
        {
            _action = ACTION.SHOOT;
            _shootVec *= -1.0f;
            _stopTime = Time.time;
            setPosition(0.0f, STOP_POS_Y);

            this.spawnZako();    // 雑魚の出現.
        }
    }

    // 雑魚の出現.
    void spawnZako()
    {
        // Uses every row of SPAWN_POS, so each arrival or return creates six BOSS_SERPENT_ZAKO_00
        // minions.
        int sp_length = SPAWN_POS.GetLength(0);
        for(int i = 0; i < sp_length; i++)
        {
            _clsEnemy.createChara(
                GM_EnemyList.ENEMY.BOSS_SERPENT_ZAKO_00,
                SPAWN_POS[i, 0],
                SPAWN_POS[i, 1]
            );
        }
    }

    // 色の設定(体のみ).
    protected override void setColor(float r, float g, float b)
    {
        // Tints only the body sprite's material, leaving the death effect objects untouched.
        Renderer render = _objBody.GetComponent<SpriteRenderer>();
        render.material.color = new Color(r, g, b, 1.0f);
    }

    // 死んだ時のアニメーションを設定.
    protected override void setDeadAnime()
    {
        // Animator speed is set back to 1 because death can come during the 4x wind-up.
        setRotation(0.0f);
        _objBody.GetComponent<Animator>().speed = 1.0f;
        _objBody.GetComponent<Animator>().SetTrigger("trgDead");
        _objDeadEF00.GetComponent<Animator>().SetTrigger("trgPlay");
        _objDeadEF01.GetComponent<Animator>().SetTrigger("trgPlay");

        // ターゲットリセット弾.
        GameObject obj = Instantiate(_pfResetAttack);
        // The reset-attack prefab is created at the boss's current position, with both extra init
        // arguments zero.
        GM_PlayerAttack cls = obj.GetComponent<GM_PlayerAttack>();
        cls.init(transform.position, 0.0f, 0.0f);

        // 効果音.
        GM_AudioSE cls_se = GameObject.Find("audioSE").GetComponent<GM_AudioSE>();
        // The death sound plays once, along with the animations above.
        cls_se.play(GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00);
    }
}
