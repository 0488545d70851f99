/*
 * An enemy that descends to y 4, fires downward fans for 6 seconds, then rises off the top and
 * deletes itself. update runs the current action every frame after the base update. Each handler
 * returns while dead, so a defeated ghost stops moving and firing. Bullets go through the
 * GM_EnemyManager on the object's parent, so it must be spawned under one.
 */
using UnityEngine;

public class GM_Enemy_StrongGhost00 : GM_Enemy {

    //------------------------------------.
    // 定数.
    //------------------------------------.
    // アクション.
    public enum ACTION {
        IN,         // 出現.
        ATTACK,     // 攻撃.
        OUT,        // 退場.
    };

    /// <summary>
    /// Step per frame, used both for the descent and the exit.
    /// </summary>
    private const float MOVE_SPEED = 0.05f;          // 登場速度.
    private const float STOP_POS_Y = 4.0f;           // 停止座標Y.

    // 攻撃.
    private const float STOP_TIME = 6.0f;        // 攻撃時間.

    // オブジェクト.
    public GameObject _pfAttack;    // 攻撃プレハブ.
    
    // パラメータ.
    private ACTION _action;     // 現在の行動.
    /// <summary>
    /// Seconds between volleys, measured from arrival rather than from spawn.
    /// </summary>
    public float _attackInterval = 1.5f;    // 攻撃インターバル時間.
    public float _attackSpeed = 0.1f;       // 攻撃速度.
    public float _attackWay = 1;           // 攻撃方向数.
    public float _attackRot = 40;           // 攻撃方向回転.

    // タイマー.
    private float _attackTime;      // 攻撃時間.
    private float _stopTime;        // 停止時間.
    
    //------------------------------------.
    // 初期化.
    //------------------------------------.
    public override void init( float x, float y ) {
        base.init( x, y );
        _action = ACTION.IN;
        // Overwritten when the ghost arrives, so nothing fires during the descent anyway.
        _attackTime = Time.time;
        setPositionZ ( 460 );
    }

    //------------------------------------.
    // 移動の更新.
    //------------------------------------.
    public override void update( float move ) {
        base.update( move );
       
        // 移動.
        switch ( _action ){
        // 登場.
        case ACTION.IN:
            update_ActionIn();
            break;
        // 攻撃.
        case ACTION.ATTACK:
            update_ActionAttack();
            break;
        // 退場.
        case ACTION.OUT:
            update_ActionOut();
            break;
        }
    }
    
    //------------------------------------.
    // 移動の更新.
    //------------------------------------.
    protected override void updateMove( float move ) {
    }
    

    //-------------------------------------.
    // 行動：登場.
    //-------------------------------------.
    private void update_ActionIn( ){
        // 死亡中は何もしない.
        if ( _state == GM_Enemy.STATE.DEAD ) { return; }
        // 移動.
        addPosition( 0, -MOVE_SPEED );

        // 一定の座標まで降りてきたら移動停止.
        if ( transform.position.y <= STOP_POS_Y ){
            _action = ACTION.ATTACK;
            _stopTime = Time.time;
            // The timer restarts at arrival, so with the default interval the first volley comes
            // 1.5 s after stopping.
            _attackTime = Time.time;
            setPositionY( STOP_POS_Y );
        }
    }

    //-------------------------------------.
    // 行動：攻撃.
    //-------------------------------------.
    private void update_ActionAttack( ){
        // 死亡中は何もしない.
        if ( _state == GM_Enemy.STATE.DEAD ) { return; }

        float subTime = Time.time - _attackTime;
        if ( subTime >= _attackInterval ){
            // 弾を発射.
            transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, _attackSpeed, -90 + 0 );
            for ( int idx = 1; idx <= _attackWay; idx++ ){
                transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, _attackSpeed, -90 + _attackRot * idx );
                transform.parent.GetComponent<GM_EnemyManager>().addAttack( _pfAttack, transform.position.x, transform.position.y, _attackSpeed, -90 - _attackRot * idx );
            }
            // Keeps the overshoot so volley spacing does not drift.
            _attackTime = Time.time - ( subTime - _attackInterval );
        }

        // Counted from arrival. Because the fire check comes first, the default interval gives
        // volleys near 1.5, 3, 4.5 and 6 s before the exit.
        if ( ( Time.time - _stopTime ) >= STOP_TIME ){
            _action = ACTION.OUT;
        }
    }
    
    //-------------------------------------.
    // 行動：退場.
    //-------------------------------------.
    private void update_ActionOut( ){
        // 死亡中は何もしない.
        if ( _state == GM_Enemy.STATE.DEAD ) { return; }

        // 移動.
        addPosition( 0, MOVE_SPEED );

        // カメラ領域の外に出たら消す
        if ( ( transform.position.y - _anchorPoint.y ) > DESTROY_POS_Y1 ){
            // Deleted once more than DESTROY_POS_Y1 above its anchor while leaving.
            _flgDel = true;
        }
    }

}
