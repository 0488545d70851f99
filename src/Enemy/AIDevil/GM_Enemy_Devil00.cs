/*
 * Drives an enemy that descends to y 3.7, waits _tackleReadyTime seconds, then charges in a
 * straight line toward where the player stood at launch. updateMove runs the current action each
 * frame. A hit that ends its knockback resets the action to IN, so taking damage restarts the
 * wind-up. If the enemy is below y -1.5 when the wind-up is checked, it switches to END and sinks
 * instead of charging.
 */
using UnityEngine;

public class GM_Enemy_Devil00 : GM_Enemy {

    //------------------------------------.
    // 定数.
    //------------------------------------.
    // アクション.
    public enum ACTION {
        IN,             // 登場.
        TACKLE_READY,   // タックル準備.
        TACKLE_ATTACK,  // タックル中.
        END,            // 退場.
    };

    private const float MOVE_SPEED = 0.05f;          // 登場速度.
    private const float STOP_POS_Y = 3.7f;           // 停止座標Y.
    private const float ATTACK_STOP_POS_Y = -1.5f;   // 攻撃停止座標Y.
    
    // パラメータ.
    public float _tackleReadyTime;      // 攻撃前の時間.
    /// <summary>
    /// Length of the charge vector per update, applied through addPosition.
    /// </summary>
    public float _tackleSpeed;          // 攻撃速度.
    private ACTION _action;             // 現在の行動.
    
    // タイマー.
    private float _stopTime;            // 待ち時間.

    //------------------------------------.
    // 初期化.
    //------------------------------------.
    public override void init( float x, float y ) {
        base.init( x, y );
        _action = ACTION.IN;
        // Fixed depth applied once at spawn.
        setPositionZ ( 450 );
    }

    //------------------------------------.
    // 移動の更新.
    //------------------------------------.
    protected override void updateMove( float move ) {
        // Runs every frame for each action; the IN handler alone returns early while dead.
        switch ( _action ) {
        case ACTION.IN:
            update_ActionIn();
            break;
        // タックル準備.
        case ACTION.TACKLE_READY:
            update_ActionTackleReady();
            break;
        // タックル中.
        case ACTION.TACKLE_ATTACK:
            update_ActionTackleAttack();
            break;
        // 退場.
        case ACTION.END:
            update_ActionEnd();
            break;
        }
    }
    
    //------------------------------------.
    // ダメージ中.
    //------------------------------------.
    protected override void updateDamage( float move ){
        // While hurt, the enemy drifts by _moveVec and with the scroll. This is the only movement
        // here that can carry it below ATTACK_STOP_POS_Y while it waits.
        addPosition( _moveVec.x, _moveVec.y - move );

        // 点滅.
        if ( _flgDamageAnime ){
            setColor ( 1, 1, 1 );
        }else{
            setColor ( 1, 0, 0 );
        }
        // Toggling every call makes the sprite flash red and white on alternate frames.
        _flgDamageAnime = !_flgDamageAnime;

        // 終了.
        if ( _countBack >= _timeBack ){
            // _countBack counts calls, not seconds. After _timeBack calls the knockback fields
            // clear and normal movement resumes.
            _state = STATE.MOVE;
            _moveBack = 0;
            _timeBack = 0;
            _countBack = 0;
            setColor ( 1, 1, 1 );
            // Restarting at IN sends the enemy straight back to TACKLE_READY if it is already low
            // enough, with a fresh wait timer.
            _action = ACTION.IN;
            _stopTime = Time.time;
        }else{
            _countBack ++;
        }
    }
    

    //-------------------------------------.
    // 行動：登場.
    //-------------------------------------.
    private void update_ActionIn( ){
        if ( _state == STATE.DEAD ) { return; }
        // 一定の座標まで降りてきたら移動停止.
        if ( transform.position.y <= STOP_POS_Y ){
            // Not snapped to 3.7, so an overshoot of up to 0.05 is kept.
            _action = ACTION.TACKLE_READY;
            _stopTime = Time.time;
        }else{
            addPosition( 0.0f, -MOVE_SPEED );
        }
    }

    //-------------------------------------.
    // 行動：タックル準備.
    //-------------------------------------.
    private void update_ActionTackleReady( ){
        // 一定の座標まで降りてきたら退場.
        if ( transform.position.y < ATTACK_STOP_POS_Y ){
            // Checked before the timer, so an enemy pushed low never tackles.
            _action = ACTION.END;
        }else{        
            if ( ( Time.time - _stopTime ) >= _tackleReadyTime ){
                _action = ACTION.TACKLE_ATTACK;

                // プレイヤーに向かって移動.
                Vector3 playerPos = GameObject.Find( "objPlayer" ).transform.position;
                float xx = playerPos.x - transform.position.x;
                float yy = playerPos.y - transform.position.y;
                // The direction is sampled once at launch. For example, a player straight below
                // gives -90°, which becomes 270° and a velocity of (0, -_tackleSpeed).
                float rad = Mathf.Atan2( yy, xx );
                float deg = rad * Mathf.Rad2Deg;
                if ( deg < 0){
                    deg = (deg % 360) + 360;
                }else if ( deg >= 360){
                    deg %= 360;
                }
                rad = deg * Mathf.Deg2Rad;
        
                _moveVec.x = _tackleSpeed * Mathf.Cos( rad );
                _moveVec.y = _tackleSpeed * Mathf.Sin( rad );
            }			  
        }
    }

    //-------------------------------------.
    // 行動：タックル中.
    //-------------------------------------.
    private void update_ActionTackleAttack( ){
        addPosition( _moveVec.x, _moveVec.y );
        // The charge is a constant velocity; this handler deletes the enemy only when it passes
        // DESTROY_POS_Y1 above its anchor.
        if ( ( transform.position.y - _anchorPoint.y ) > DESTROY_POS_Y1 ){
            _flgDel = true;
        }
    }
    
    //-------------------------------------.
    // 行動：終了.
    //-------------------------------------.
    private void update_ActionEnd( ){
        // The exit sinks at entrance speed; nothing in this handler deletes it.
        addPosition( 0.0f, -MOVE_SPEED );
    }

}
