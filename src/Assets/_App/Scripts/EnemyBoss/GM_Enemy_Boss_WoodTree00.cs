/*
 * Runs a boss that descends to y 2.5, stops the player's speed and becomes hittable. It then
 * alternates between the heights 2.5 and 1.0: at each height it sweeps sideways for six seconds
 * while spawning WOODMAN_00 enemies every half second, waits one second and glides to the other
 * height. Each update dispatches on the current ACTION unless the inherited state is DEAD, then
 * refreshes z ordering and the status UI. The player's speed stays stopped from the end of the
 * descent until the death delay elapses, when updateDead restores it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GM_Enemy_Boss_WoodTree00 : GM_Enemy
{
    /// <summary>
    /// IN runs once; SHOOT, WAIT and MOVE then repeat, with MOVE alternating between descending and
    /// climbing.
    /// </summary>
    public enum ACTION
    {
        IN,         //登場
        SHOOT,      //撃つ
        WAIT,       //待機
        MOVE,       //移動
    };

    //定数
    const float ATTACK_TIME = 0.5f;                        //攻撃止める動作の時間
    const float ATTACK_SPEED = 0.1f;                       //攻撃弾の速度
    const float MOVE_SPEED = 0.05f;                        //移動スピード
    const float STOP_POS_Y0 = 2.5f;                         //止まる高さ
    const float STOP_POS_Y1 = 1.0f;                         //止まる高さ
    const float SHOOT_TIME = 6.0f;                          //弾を撃つ時間
    const float SHOOT_MOVE = 1.6f;                    //弾発射時のX軸移動幅
    /// <summary>
    /// Spawn offset from the boss; x is multiplied by _spawnVec, so spawns alternate between 1.2
    /// and -1.2 to the side, always 0.45 below.
    /// </summary>
    readonly UnityEngine.Vector2 CREATE_ZAKO_POS = new Vector2( 1.2f, -0.45f ); //雑魚生成位置
    const float WAIT_TIME = 1.0f;                          //待機する時間
    const float DEAD_TIME = 2.7f;                       //死亡演出時間

    //変数
    public GameObject _objBody;         //ボディオブジェクト
    public GameObject _objFoot;         //足オブジェクト
    public GameObject _objDeadEF00;         //死亡エフェクトオブジェクトその1
    public GameObject _objDeadEF01;         //死亡エフェクトオブジェクトその2
    public GameObject _pfAttack;            //攻撃弾プレハブ
    public GameObject _pfResetAttack;      //リセット用攻撃弾プレハブ

    private ACTION _action;     //ボスの動きの状態
    /// <summary>
    /// Sign of the sweep; it flips only on arrival at the upper height, so each direction is used
    /// for one upper and one lower sweep.
    /// </summary>
    private float _shootVec;    //撃つ時の移動方向
    private float _attackTime;  //攻撃で使用する時間

    private float _stopTime;    //停止している時間
    /// <summary>
    /// Either +1 or -1, flipped after every spawn to alternate the spawn side.
    /// </summary>
    private float _spawnVec;    //雑魚の出す位置で左右出すために使用する
    private GM_EnemyManager _clsEnemy;     //敵管理クラス
    private GM_BossStatus _clsStatusUI;    //ステータスUI管理クラス

    //初期化
    public override void init( float x, float y )
    {
        base.init( x, y );

        _action = ACTION.IN;
        _shootVec = 1.0f;
        _attackTime = Time.time;
        _spawnVec = 1.0f;

        Collider2D col = GetComponent<Collider2D>();

        // The collider stays off until update_ActionIn enables it at STOP_POS_Y0.
        col.enabled = false;

        // GameObject.Find returns null for an absent name, so objEnemy and BossStatus must exist
        // or init throws.
        _clsEnemy = GameObject.Find( "objEnemy" ).GetComponent<GM_EnemyManager>();
        _clsStatusUI = GameObject.Find( "BossStatus" ).GetComponent<GM_BossStatus>();
        _clsStatusUI.init( _life );
    }

    //更新処理
    public override void update( float move )
    {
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

                case ACTION.WAIT:               //待機中の動き
                    update_ActionWait();
                    break;

                case ACTION.MOVE:               //移動中の動き
                    update_ActionMove();
                    break;
            }
        }

        //表示順を調整
        changePositionZ();

        _clsStatusUI.update( _life );
    }

    //移動処理
    protected override void updateMove( float move )
    {
        return;
    }

    //死亡処理
    protected override void updateDead( float move )
    {
        setColor( 1.0f, 1.0f, 1.0f );

        // 2.7 s after the inherited _timeState, deletion, the end of the status UI and the
        // restoring of the player's normal speed happen together.
        if ( Time.time - _timeState >= DEAD_TIME )
        {
            _flgDel = true;    //削除フラグ

            _clsStatusUI.end();

            //プレイヤーの移動速度を戻す
            GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager>().setSpeed_Normal();
        }

        return;
    }

    //動き
    void update_ActionIn()
    {
        //降りた時の処理
        movePosition( 0.0f, -MOVE_SPEED );

        // An overshoot below 2.5 is snapped back, the boss becomes hittable and the first sweep
        // begins.
        if ( transform.position.y <= STOP_POS_Y0 )
        {
            _action = ACTION.SHOOT; //攻撃状態
            _shootVec = 1.0f;   //左から
            _stopTime = Time.time;      //固定時間
            _attackTime = Time.time;
            // Seeds the vertical glide downward, so the first MOVE goes from 2.5 to 1.0.
            _moveVec.x = 0.0f;
            _moveVec.y = -MOVE_SPEED;
            setPositionY( STOP_POS_Y0 ); //強制的に固定する

            //プレイヤーの速度を止める
            GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager>().setSpeed_Stop();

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
        // Elapsed seconds times 60 are degrees, so the sine completes one period in the 6 s sweep
        // and x ranges over -1.6 to 1.6.
        rad = temp * Mathf.PI / 180.0f;
        float move = _shootVec * SHOOT_MOVE * Mathf.Sin( rad );

        setPositionX( move );

        //攻撃の時間か
        float wtime = Time.time - _attackTime;

        // Spawns once 0.5 s have passed and carries the overshoot into the next wait, giving about
        // twelve spawns per sweep.
        if ( wtime >= ATTACK_TIME )
        {
            _clsEnemy.createChara( GM_EnemyList.ENEMY.WOODMAN_00, transform.position.x + CREATE_ZAKO_POS.x * _spawnVec, transform.position.y + CREATE_ZAKO_POS.y );
            _spawnVec *= -1.0f;
            _attackTime = Time.time - ( wtime - ATTACK_TIME );
        }

        //固定時間終了かの判定
        if ( Time.time - _stopTime >= SHOOT_TIME )
        {
            // After the sweep, the boss holds still for WAIT_TIME before gliding.
            _action = ACTION.WAIT;
            _stopTime = Time.time;
        }

        return;
    }

    //動き
    void update_ActionWait()
    {
        if ( Time.time - _stopTime >= WAIT_TIME )
        {
            _action = ACTION.MOVE;
            _stopTime = Time.time;
        }

        return;
    }

    //動き
    void update_ActionMove()
    {
        // Vertical glide at 0.05 per update; the 1.5 units between heights take 30 updates. x is
        // untouched and stays where the sweep ended, near 0 after a full sine period.
        addPosition( _moveVec.x, _moveVec.y );

        //上に行っていたら反対の移動に変更
        if ( _moveVec.y > 0.0f )
        {
            // Arrival at the upper height flips both the glide direction and _shootVec before the
            // next sweep.
            if ( transform.position.y >= STOP_POS_Y0 )
            {
                _action = ACTION.SHOOT;
                _stopTime = Time.time;      //固定時間
                _attackTime = Time.time;
                _moveVec.y *= -1.0f;        //逆方向に変更
                _shootVec *= -1.0f;
                setPositionY( STOP_POS_Y0 ); //強制的に固定する
            }
        }

        //下に行っていたら反対の移動に変更
        if ( _moveVec.y < 0.0f )
        {
            // This check also runs right after the upper branch makes _moveVec.y negative, but y
            // was just set to 2.5, above 1.0, so it cannot fire in the same update.
            if ( transform.position.y <= STOP_POS_Y1 )
            {
                _action = ACTION.SHOOT;
                _stopTime = Time.time;      //固定時間
                _attackTime = Time.time;
                _moveVec.y *= -1.0f;    //逆方向に変更
                setPositionY( STOP_POS_Y1 ); //強制的に固定する
            }
        }

        return;
    }

    //色設定
    protected override void setColor( float r = 1.0f, float g = 1.0f, float b = 1.0f )
    {
        // The tint is applied to the body and foot sprite materials with alpha fixed at 1.
        _objBody.GetComponent<SpriteRenderer>().material.color = new Color( r, g, b, 1.0f );
        _objFoot.GetComponent<SpriteRenderer>().material.color = new Color( r, g, b, 1.0f );

        return;
    }

    //死亡アニメセット
    protected override void setDeadAnime()
    {
        // Only the foot animator gets the death trigger here; then both effects play, the
        // reset-attack object is spawned and the death sound is played.
        setRotation( 0.0f );
        _objFoot.GetComponent<Animator>().SetTrigger( "trgDead" );  //足を消す
        _objDeadEF00.GetComponent<Animator>().SetTrigger( "trgPlay" );
        _objDeadEF01.GetComponent<Animator>().SetTrigger( "trgPlay" );

        //初期化ゲートのインスタンスを生成して、削除される時を待つ
        GameObject obj = GameObject.Instantiate( _pfResetAttack );
        GM_PlayerAttack clsAttack = obj.GetComponent<GM_PlayerAttack>();

        clsAttack.init( transform.position, 0.0f, 0.0f );

        GameObject.Find( "audioSE" ).GetComponent<GM_AudioSE>().play( GM_AudioSE.KIND.ENEMY_BOSS_DEAD_00 );
    }
}
