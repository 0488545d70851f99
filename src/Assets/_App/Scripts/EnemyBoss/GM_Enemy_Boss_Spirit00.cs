/*
 * Drives a boss through a repeating attack cycle. It descends to a fixed height, then sweeps
 * sideways for six seconds firing five-bullet fans aimed at the player. It then shakes in place,
 * dashes toward where the player was, and pauses at a boundary while releasing a twelve-bullet
 * ring. Finally it climbs back to the center and sweeps again in the opposite direction. Each
 * update runs the inherited update, then the handler for the current ACTION unless the inherited
 * state is DEAD, and each handler times its phase with Time.time against _stopTime or _attackTime.
 * Collision stays off until the descent ends, and death plays effects, spawns a reset-attack
 * object and deletes the boss after a delay.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GM_Enemy_Boss_Spirit00 : GM_Enemy
{
    /// <summary>
    /// Phase of the attack cycle: IN leads once to SHOOT, and SHOOT, TACKLE_START, TACKLE_ATTACK,
    /// TACKLE_WAIT and TACKLE_RETURN then loop back to SHOOT.
    /// </summary>
    public enum ACTION
    {
        IN,             //登場
        SHOOT,          //攻撃
        TACKLE_START,   //体当たり開始
        TACKLE_ATTACK,  //体当たり
        TACKLE_WAIT,    //体当たり待機
        TACKLE_RETURN,  //体当たり戻り
    };

    //定数
    const float MOVE_SPEED = 0.05f;                       //移動スピード
    const float STOP_POS_Y = 3.5f;                         //止まる高さ
    const float SHOOT_TIME = 6.0f;                          //弾を撃つ時間
    /// <summary>
    /// Peak sideways offset of the sweep, so x stays within -2.8 to 2.8 around the center.
    /// </summary>
    const float SHOOT_MOVE = 2.8f;                    //弾発射時のX軸移動幅
    /// <summary>
    /// Seconds between aimed volleys; a six-second sweep gives about twelve volleys.
    /// </summary>
    const float ATTACK_TIME = 0.5f;                            //攻撃の時間
    const float ATTACK_SPEED = 0.1f;                      //攻撃弾の速度
    const float TACKLE_START_TIME = 1.0f;                  //体当たり開始時間
    const float TACKLE_WAIT_TIME = 1.0f;                   //体当たり待機時間
    const float TACKLE_START_SHAKE = 0.1f;              //体当たり開始時の揺れ幅
    /// <summary>
    /// Distance added per update during the dash; a straight drop from y 3.5 to -3.0 takes 33
    /// updates (6.5 / 0.2 rounded up).
    /// </summary>
    const float TACKLE_SPEED = 0.2f;                    //体当たり移動量
    /// <summary>
    /// The dash ends once x reaches -3.0 or 3.0 or y reaches -3.0, and the boss is clamped onto
    /// that line.
    /// </summary>
    const float TACKLE_WAIT_POS_X = 3.0f;                  //体当たり待機位置X
    const float TACKLE_WAIT_POS_Y = -3.0f;                 //体当たり待機位置Y
    const float DEAD_TIME = 2.7f;                       //死亡演出時間

    //変数
    public GameObject _objBody;             //ボディオブジェクト
    public GameObject _objFace;             //顔オブジェクト
    public GameObject _objDeadEF00;         //死亡エフェクトオブジェクトその1
    public GameObject _objDeadEF01;         //死亡エフェクトオブジェクトその2
    public GameObject _pfAttack;           //攻撃弾プレハブ
    public GameObject _pfResetAttack;      //リセット用攻撃弾プレハブ

    private ACTION _action;     //ボスの動きの状態
    /// <summary>
    /// Either +1 or -1; it multiplies the sweep sine so that consecutive SHOOT phases start toward
    /// opposite x directions.
    /// </summary>
    private float _shootVec;    //撃つ時の移動方向
    /// <summary>
    /// Time of the last volley, moved back by any overshoot so that firing keeps a steady average
    /// rate.
    /// </summary>
    private float _attackTime;  //攻撃で使用する時間

    /// <summary>
    /// Time the current phase began; SHOOT, TACKLE_START and TACKLE_WAIT compare elapsed time
    /// against it.
    /// </summary>
    private float _stopTime;    //停止している時間
    private GM_EnemyManager _clsEnemy;     //敵管理クラス
    private GM_BossStatus _clsStatusUI;    //ステータスUI管理クラス

    //初期化
    public override void init( float x, float y )
    {
        base.init( x, y );

        _action = ACTION.IN;
        _shootVec = 1.0f;
        _attackTime = Time.time;

        // The collider is off during the entrance, so the boss cannot be hit until update_ActionIn
        // enables it at the stop height.
        Collider2D col = GetComponent<Collider2D>();

        col.enabled = false;

        // GameObject.Find returns null when no object has that name, so init throws unless objects
        // named objEnemy and BossStatus exist.
        _clsEnemy = GameObject.Find( "objEnemy" ).GetComponent<GM_EnemyManager>();
        _clsStatusUI = GameObject.Find( "BossStatus" ).GetComponent<GM_BossStatus>();
        _clsStatusUI.init( _life );
    }

    //更新処理
    public override void update( float move )
    {
        // The action handlers are skipped once the state is DEAD, while the z ordering and status
        // UI below still refresh on every update.
        base.update( move );

        //死亡以外
        if ( _state != STATE.DEAD )
        {
            switch ( _action )
            {
                case ACTION.IN:                 //登場中の動き
                    update_ActionIn();
                    break;

                case ACTION.SHOOT:              //攻撃中の動き
                    update_ActionShoot();
                    break;

                case ACTION.TACKLE_START:       //体当たり準備開始の動き
                    update_ActionTackleStart();
                    break;

                case ACTION.TACKLE_ATTACK:      //体当たり攻撃中の動き
                    update_ActionTackleAttack();
                    break;

                case ACTION.TACKLE_WAIT:        //体当たり待機中の動き
                    update_ActionTackleWait();
                    break;

                case ACTION.TACKLE_RETURN:      //体当たり戻り中の動き
                    update_ActionTackleReturn();
                    break;
            }
        }

        //表示順を調整
        changePositionZ();

        // The boss UI receives the current life on every update, whether the boss is alive or
        // dead.
        _clsStatusUI.update( _life );
    }

    //移動処理
    protected override void updateMove( float move )
    {
        // Empty override: position changes come only from the action handlers.
        return;
    }

    //死亡処理
    protected override void updateDead( float move )
    {
        // Body and face are reset to white on every dead update.
        setColor( 1.0f, 1.0f, 1.0f );

        // The inherited _timeState is the reference here; 2.7 seconds after it, the deletion flag
        // is raised and the status UI is ended.
        if ( Time.time - _timeState >= DEAD_TIME )
        {
            _flgDel = true;    //削除フラグ

            _clsStatusUI.end();
        }

        return;
    }

    //動き
    void update_ActionIn()
    {
        //降りた時の処理
        movePosition( 0.0f, -MOVE_SPEED );

        // The last step can pass below 3.5, so the boss is snapped to the stop height as it
        // switches to SHOOT and becomes hittable.
        if ( transform.position.y <= STOP_POS_Y )
        {
            _action = ACTION.SHOOT; //攻撃状態
            // +1 makes the first sweep head toward positive x; update_ActionTackleReturn flips the
            // sign for each later sweep.
            _shootVec = 1.0f;   //左から
            _stopTime = Time.time;      //固定時間
            _attackTime = Time.time;
            setPositionY( STOP_POS_Y ); //強制的に固定する
            Collider2D col = GetComponent<Collider2D>();

            col.enabled = true;
        }

        return;
    }

    //動き
    void update_ActionShoot()
    {
        float temp;
        float rad;

        //腕の動き
        temp = ( Time.time - _stopTime ) * 60.0f;
        // Elapsed seconds times 60 gives degrees, so the sine completes one period in 6 s,
        // matching SHOOT_TIME. At 1.5 s x is 2.8 times _shootVec, at 4.5 s it is on the opposite
        // side, and at 6 s it is back near 0.
        rad = temp * Mathf.PI / 180.0f;
        float move = _shootVec * SHOOT_MOVE * Mathf.Sin( rad );

        // x is set from the sine rather than accumulated, so the sweep stays centered on 0
        // whatever the frame timing.
        setPositionX( move );

        //攻撃の時間か
        float wtime = Time.time - _attackTime;

        // Fires once ATTACK_TIME has passed, at most one volley per update. The overshoot is then
        // subtracted: with wtime 0.53, _attackTime becomes now minus 0.03, so the next volley
        // comes 0.47 s later and the average interval stays 0.5 s.
        if ( wtime >= ATTACK_TIME )
        {
            //攻撃方向
            Vector3 playerpos = GameObject.Find( "objPlayer" ).transform.position;
            // Vector from the boss to the player; Atan2 of it, converted to degrees, lies between
            // -180 and 180.
            float x = playerpos.x - transform.position.x;
            float y = playerpos.y - transform.position.y;
            float vec;

            rad = Mathf.Atan2( y, x ); //プレイヤーの角度
            vec = rad * Mathf.Rad2Deg;

            // Negative angles are mapped into 0 to 360: in C#, -90 % 360 is -90, and adding 360
            // gives 270.
            if ( vec < 0.0f )
            {
                vec = vec % 360.0f + 360.0f;
            }
            else if ( vec >= 360.0f )
            {
                vec = vec % 360.0f;
            }

            //弾追加
            transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, vec );
            transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, vec + 20.0f );
            transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, vec - 20.0f );
            transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, vec + 40.0f );
            transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, vec - 40.0f );

            //攻撃の時間初期化
            _attackTime = Time.time - ( wtime - ATTACK_TIME );
        }

        //固定時間終了かの判定
        if ( Time.time - _stopTime >= SHOOT_TIME )
        {
            // The sweep ends after six seconds, and _stopTime restarts to time the one-second
            // shake.
            _action = ACTION.TACKLE_START;
            _stopTime = Time.time;
        }

        return;
    }

    //動き
    void update_ActionTackleStart()
    {
        //震わせる
        float x = Random.Range( -TACKLE_START_SHAKE, TACKLE_START_SHAKE );
        // Each update picks a new random offset within 0.1 of (0, STOP_POS_Y) on each axis.
        float y = STOP_POS_Y + Random.Range( -TACKLE_START_SHAKE, TACKLE_START_SHAKE );

        setPosition( x, y );

        //一定時間震わせたらタックル開始
        if ( Time.time - _stopTime >= TACKLE_START_TIME )
        {
            _action = ACTION.TACKLE_ATTACK;

            // The boss is snapped to the center before aiming, so the dash starts from (0, 3.5)
            // rather than from the last shaken offset.
            setPosition( 0.0f, STOP_POS_Y );

            //プレイヤー方向に移動
            Vector3 playerpos = GameObject.Find( "objPlayer" ).transform.position;
            // The dash direction is fixed from the player's position at this moment, and the dash
            // does not steer afterwards. Example: a player at (0, -3.5) gives dx 0 and dy -7, an
            // angle of -90 normalized to 270, so _moveVec becomes (0, -0.2).
            float x2 = playerpos.x - this.transform.position.x;
            float y2 = playerpos.y - this.transform.position.y;
            float rad = Mathf.Atan2( y2, x2 );
            float vec;

            vec = rad * Mathf.Rad2Deg;

            if ( vec < 0.0f )
            {
                vec = vec % 360.0f + 360.0f;
            }
            else if ( vec >= 360.0f )
            {
                vec = vec % 360.0f;
            }

            // Adding 360 degrees does not change cos or sin, so the normalization leaves the dash
            // vector unchanged.
            rad = vec * Mathf.Deg2Rad;  //ラジアンに直して使用
            _moveVec.x = TACKLE_SPEED * Mathf.Cos( rad );
            _moveVec.y = TACKLE_SPEED * Mathf.Sin( rad );
        }

        return;
    }

    //動き
    void update_ActionTackleAttack()
    {
        addPosition( _moveVec.x, _moveVec.y );

        //指定の位置まで来たかの判定
        bool flg = false;

        // y is checked first, so a dash that crosses the floor and a side line in the same update
        // is clamped only in y.
        if ( transform.position.y <= TACKLE_WAIT_POS_Y )
        {
            flg = true;

            setPositionY( TACKLE_WAIT_POS_Y );
        }
        else if ( transform.position.x <= -TACKLE_WAIT_POS_X )
        {
            flg = true;

            setPositionX( -TACKLE_WAIT_POS_X );
        }
        else if ( transform.position.x >= TACKLE_WAIT_POS_X )
        {
            flg = true;

            setPositionX( TACKLE_WAIT_POS_X );
        }
        
        // Reaching any stopping line switches the boss to waiting and starts the one-second timer.
        if ( flg == true )
        {
            _action = ACTION.TACKLE_WAIT;
            _stopTime = Time.time;
        }

        return;
    }

    //動き
    void update_ActionTackleWait()
    {
        // After the wait, in one update, the boss aims back at (0, STOP_POS_Y) from wherever the
        // dash stopped and fires the ring.
        if ( Time.time - _stopTime >= TACKLE_WAIT_TIME )
        {
            _action = ACTION.TACKLE_RETURN;
            //向き
            float x = -transform.position.x;
            // The return vector points at the home point with length MOVE_SPEED; from (0, -3) it
            // points straight up, and the 6.5-unit climb takes 130 updates.
            float y = STOP_POS_Y - transform.position.y;
            float rad = Mathf.Atan2( y, x );
            float vec;

            vec = rad * Mathf.Rad2Deg;

            if ( vec < 0.0f )
            {
                vec = vec % 360.0f + 360.0f;
            }
            else if ( vec >= 360.0f )
            {
                vec = vec % 360.0f;
            }

            rad = vec * Mathf.Deg2Rad;  //ラジアンに直して使用

            _moveVec.x = MOVE_SPEED * Mathf.Cos( rad );
            _moveVec.y = MOVE_SPEED * Mathf.Sin( rad );

            //弾を撒く
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 0.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 30.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 60.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 90.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 120.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 150.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 180.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 210.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 240.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 270.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 300.0f );
            _clsEnemy.addAttack( _pfAttack, transform.position.x, transform.position.y, ATTACK_SPEED, 330.0f );
        }

        return;
    }

    //動き
    void update_ActionTackleReturn()
    {
        // Climbs along the vector set in update_ActionTackleWait until y reaches STOP_POS_Y.
        addPosition( _moveVec.x, _moveVec.y );

        if ( transform.position.y >= STOP_POS_Y )
        {
            // On arrival the sweep direction flips and both timers restart. The boss is snapped to
            // (0, 3.5) to remove any x drift or y overshoot from the climb.
            _action = ACTION.SHOOT;
            _shootVec *= -1.0f;
            _stopTime = Time.time;      //固定時間
            _attackTime = Time.time;
            setPosition( 0.0f, STOP_POS_Y ); //強制的に固定する
        }

        return;
    }

    //色設定
    protected override void setColor( float r = 1.0f, float g = 1.0f, float b = 1.0f )
    {
        // The tint goes to both the body and face sprite materials, with alpha fixed at 1.
        _objBody.GetComponent<SpriteRenderer>().material.color = new Color( r, g, b, 1.0f );
        _objFace.GetComponent<SpriteRenderer>().material.color = new Color( r, g, b, 1.0f );

        return;
    }

    //死亡アニメセット
    protected override void setDeadAnime()
    {
        // Resets rotation, triggers the body's death animation and both effect animators, then
        // spawns the reset-attack object and plays the death sound.
        setRotation( 0.0f );
        _objBody.GetComponent<Animator>().SetTrigger( "trgDead" );
        _objDeadEF00.GetComponent<Animator>().SetTrigger( "trgPlay" );
        _objDeadEF01.GetComponent<Animator>().SetTrigger( "trgPlay" );

        //初期化ゲートのインスタンスを生成して、削除される時を待つ
        GameObject obj = GameObject.Instantiate( _pfResetAttack );
        // The spawned prefab must carry GM_PlayerAttack; it is initialized at the boss position
        // with zero for both remaining arguments.
        GM_PlayerAttack clsAttack = obj.GetComponent<GM_PlayerAttack>();

        clsAttack.init( transform.position, 0.0f, 0.0f );

        GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00 );
    }
}
