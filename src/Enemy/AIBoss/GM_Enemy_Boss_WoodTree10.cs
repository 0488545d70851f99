/*
 * Runs a boss that drops into place and then loops through a sideways sine sway, a one-second
 * pause and a vertical move between two heights. While it does so it summons minions on
 * alternating sides. Each frame, update runs the base update, then the current action handler,
 * then the minion timer, then depth and the boss status bar. The entrance stops the player's
 * scroll and turns on the collider. After defeat, updateDead waits 2.7 seconds, then flags
 * deletion, closes the status bar and restores the player's speed. Between phases, _moveVec.y
 * holds the vertical direction and _shootVec the sway side.
 */
using UnityEngine;

public class GM_Enemy_Boss_WoodTree10 : GM_Enemy {

    //------------------------------------------.
    // 定数.
    //------------------------------------------.
    // アクション.
    public enum ACTION {
        IN,             // 登場.
        SHOOT,          // 横移動.
        WAIT,           // 待ち.
        MOVE,           // 上下移動.
    };

    // 攻撃.
    private const float ATTACK_TIME = 0.2f;     // 雑魚召喚時間.
    private const float ATTACK_SPEED = 0.1f;    // 攻撃速度.
    
    // 移動.
    private readonly Vector2 CREATE_ZAKO_POS = new Vector2(1.2f,-0.45f);    // 雑魚召喚.
    private const float MOVE_SPEED = 0.05f;     // 登場速度.
    private const float STOP_POS_Y0 = 2.5f;     // 停止座標Y0.
    private const float STOP_POS_Y1 = 1f;       // 停止座標Y1.
    private const float SHOOT_TIME = 6f;        // 攻撃持ち時間.
    private const float SHOOT_MOVE = 1.6f;      // 攻撃移動幅.
    private const float WAIT_TIME = 1f;         // 待ち時間.

    // 死亡.
    private const float DEAD_TIME = 2.7f;       // 倒された.

    // オブジェクト.
    public GameObject _objBody; // ボディ.
    public GameObject _objFoot; // あし.
    public GameObject _objDeadEF00; // 爆発1.
    public GameObject _objDeadEF01; // 爆発2.
    public GameObject _pfAttack;      // 攻撃プレハブ.
    public GameObject _pfResetAttack; // 攻撃プレハブ.

    // パラメータ.
    private ACTION _action;     // 現在の行動.
    /// <summary>
    /// Sign of the sway: +1 swings toward positive x first, -1 toward negative x. It flips only
    /// when update_ActionMove reaches the upper stop.
    /// </summary>
    private float _shootVec;    // 横移動ベクトル.
    /// <summary>
    /// Time of the last minion summon. It is pulled back by any overshoot so the spacing does not
    /// drift.
    /// </summary>
    private float _attackTime;  // 雑魚発射カウント.
    private float _stopTime;    // 待ち時間.
    /// <summary>
    /// Either +1 or -1. It multiplies CREATE_ZAKO_POS.x, so one minion appears 1.2 to one side and
    /// the next 1.2 to the other.
    /// </summary>
    private float _spawnVec;    // 雑魚の発生.

    private GM_EnemyManager _clsEnemy;      // 敵を管理するクラスを使う.
    private GM_BossStatus _clsStatusUI;     // ボスステータスを管理するクラスを使う.


    //-------------------------------------.
    // 初期化.
    //-------------------------------------.
    public override void init( float x, float y ) {
        base.init( x, y );
        _action = ACTION.IN;
        _shootVec = 1;
        _attackTime = Time.time;
        _spawnVec = 1;
        // The collider stays off during the entrance so the boss cannot be hit before it stops.
        // update_ActionIn turns it back on.
        this.GetComponent<Collider2D>().enabled = false;
        _clsEnemy = GameObject.Find( "objEnemy" ).GetComponent<GM_EnemyManager>();
        _clsStatusUI = GameObject.Find( "BossStatus" ).GetComponent<GM_BossStatus>();
        // The status bar is set up from the starting life, and update sends it _life every frame.
        _clsStatusUI.init( _life );
    }

    //-------------------------------------.
    // 更新.
    //-------------------------------------.
    public override void update( float move ) {
        //--------------------.
        // 各処理.
        //--------------------.
        base.update( move );

        // 生きている間は行動を管理.
        if ( _state == GM_Enemy.STATE.DEAD ){
        }else{
            // 移動.
            switch ( _action ){
            // 登場.
            case ACTION.IN:
                update_ActionIn();
                break;
            // 横移動.
            case ACTION.SHOOT:
                update_ActionShoot();
                break;
            // 待ち.
            case ACTION.WAIT:
                update_ActionWait();
                break;
            // 上下移動.
            case ACTION.MOVE:
                update_ActionMove();
                break;
            }
            // 雑魚の攻撃.
            if ( _action != ACTION.IN ){
                // Runs in every action except the entrance and summons at most one minion per
                // frame, however much time has passed.
                float subTime = Time.time - _attackTime;
                if ( subTime >= ATTACK_TIME ){
                    _clsEnemy.createChara ( GM_EnemyList.ENEMY.WOODMAN_10, transform.position.x + CREATE_ZAKO_POS.x * _spawnVec, transform.position.y + CREATE_ZAKO_POS.y ); 
                    _spawnVec *= -1;
                    // Keeps the overshoot. If 0.25 s passed, the timer is set 0.05 s into the
                    // past, so the next summon comes 0.15 s later and the average stays at one per
                    // 0.2 s.
                    _attackTime = Time.time - ( subTime - ATTACK_TIME );
                }
            }
        }
        
        //--------------------.
        // 奥行き位置を決める.
        //--------------------.
        changePositionZ();

        //--------------------.
        // ステータス.
        //--------------------.
        _clsStatusUI.update( _life );
    }
    
    //-------------------------------------.
    // 移動の更新.
    //-------------------------------------.
    protected override void updateMove( float move ) {
        
    }

    //-------------------------------------.
    // やられているときの更新.
    //-------------------------------------.
    protected override void updateDead( float move ) {
        // 画像の色をもとに戻す.
        setColor ( 1, 1, 1 );

        // やられて指定の時間が経過したら消す.
        if ( ( Time.time - _timeState ) >= DEAD_TIME ){
            // Reached once 2.7 s have passed since the state time recorded at death. Until then
            // only the white color reset runs.
            _flgDel = true;
            _clsStatusUI.end();
            GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager>().setSpeed_Normal();
        }
    }

    //-------------------------------------.
    // 行動：登場.
    //-------------------------------------.
    private void update_ActionIn( ){
        // 移動.
        movePosition( 0, -MOVE_SPEED );
        // At or below y 2.5 the boss snaps to exactly 2.5 and starts swaying. Both timers restart
        // here, so the sway phase and minion timing count from arrival.
        if ( transform.position.y <= STOP_POS_Y0 ){
            _action = ACTION.SHOOT;
            _shootVec = 1;
            _stopTime = Time.time;
            _attackTime = Time.time;
            // Sets a purely vertical, downward step that update_ActionMove later uses for its
            // first descent to y 1.
            _moveVec.x = 0;
            _moveVec.y = -MOVE_SPEED;

            setPositionY( STOP_POS_Y0 );
            // Stops the player's scrolling for the fight; updateDead sets normal speed again.
            GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager>().setSpeed_Stop();
            this.GetComponent<Collider2D>().enabled = true;
        }
    }

    //-------------------------------------.
    // 行動：横移動.
    //-------------------------------------.
    private void update_ActionShoot( ){
        // 移動.
        float deg = ( Time.time - _stopTime ) * 60;
        // Elapsed seconds times 60 gives degrees, so the 6 second SHOOT phase covers exactly one
        // full sine period.
        float rad = deg * ( Mathf.PI / 180 );
        float posX = _shootVec * SHOOT_MOVE * Mathf.Sin( rad );
        // The x value is absolute, not an offset, so the sway is centred on x 0. At 1.5 s,
        // sin(90°) = 1 and x = 1.6 * _shootVec; at 6 s, x is back at 0.
        setPositionX( posX );

        // After 6 s of swaying the boss pauses; _stopTime restarts so WAIT measures its own
        // second.
        if ( ( Time.time - _stopTime ) >= SHOOT_TIME ){
            _action = ACTION.WAIT;
            _stopTime = Time.time;
        }
    }

    //-------------------------------------.
    // 行動：待ち.
    //-------------------------------------.
    private void update_ActionWait( ){
        // After 1 s of waiting, the vertical move starts in whichever direction _moveVec.y
        // currently holds.
        if ( ( Time.time - _stopTime ) >= WAIT_TIME ){
            _action = ACTION.MOVE;
            _stopTime = Time.time;
        }
    }

    //-------------------------------------.
    // 行動：上下移動.
    //-------------------------------------.
    private void update_ActionMove( ){
        // Moves 0.05 per frame vertically; _moveVec.x has been 0 since the entrance.
        addPosition( _moveVec.x, _moveVec.y );
        // Going up, it stops at y 2.5, reverses and flips the sway side. The cycle is: top sway
        // one way, down, bottom sway the same way, up, top sway the other way, and so on.
        if ( _moveVec.y > 0 ){
            if ( transform.position.y >= STOP_POS_Y0 ){
                _action = ACTION.SHOOT;
                _stopTime = Time.time;

                _moveVec.y *= -1;
                _shootVec *= -1;
                setPositionY( STOP_POS_Y0 );
            }
        }else if ( _moveVec.y < 0 ){
            // Going down, it stops at y 1 and reverses but keeps the sway sign, so the bottom sway
            // repeats the previous top sway.
            if ( transform.position.y <= STOP_POS_Y1 ){
                _action = ACTION.SHOOT;
                _stopTime = Time.time;

                _moveVec.y *= -1;
                setPositionY( STOP_POS_Y1 );
            }
        }
    }

    //-------------------------------------.
    // 色を変える.
    //-------------------------------------.
    protected override void setColor( float r, float g, float b ){
        // Body and foot are tinted together, with alpha fixed at 1.
        _objBody.GetComponent<SpriteRenderer>().material.color = new Color ( r, g, b, 1 );
        _objFoot.GetComponent<SpriteRenderer>().material.color = new Color ( r, g, b, 1 );
    }

    //-------------------------------------.
    // 倒された時の処理.
    //-------------------------------------.
    protected override void setDeadAnime() {
        // Rotation is reset before the foot and explosion animations are triggered.
        setRotation( 0 );

        _objFoot.GetComponent<Animator>().SetTrigger( "trgDead" );
        _objDeadEF00.GetComponent<Animator>().SetTrigger( "trgPlay" );
        _objDeadEF01.GetComponent<Animator>().SetTrigger( "trgPlay" );

        // リセットボム.
        GameObject ir = Instantiate( _pfResetAttack );
        // The reset-bomb prefab is spawned and started at the boss's position, with 0 for the
        // other two arguments of GM_PlayerAttack.init.
        GM_PlayerAttack clsIr = ir.GetComponent<GM_PlayerAttack>();
        clsIr.init ( transform.position, 0.0f, 0.0f ); 

        GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play ( GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00 );
    }
}
