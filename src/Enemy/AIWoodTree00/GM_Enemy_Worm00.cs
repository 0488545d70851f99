/*
 * A turret that moves down only with the scroll. While at or above y -2.6, every _attackInterval
 * seconds it spawns _fireID enemies through createChara, aimed at the player: one straight and
 * _attackWay pairs at ±_attackRot. Each spawn is given its heading with setDirection, so the
 * prefab for _fireID must carry GM_Enemy_Fire00.
 */
using UnityEngine;

public class GM_Enemy_Worm00 : GM_Enemy {
    //------------------------------------.
    // 定数.
    //------------------------------------.
    private const float ATTACK_STOP_POS_Y = -2.6f;   // 攻撃停止座標Y.

    // 生成.
    private readonly Vector2 CREATE_FIRE_POS = new Vector2 ( 0, 0 );
    
    // パラメータ.
    public float _attackInterval = 1.5f;    // 攻撃インターバル時間.
    public float _attackRot = 30;           // 攻撃方向回転.
    /// <summary>
    /// Number of extra pairs, compared as a float against the loop counter.
    /// </summary>
    public float _attackWay;                // 攻撃方向数.
    /// <summary>
    /// Which enemy createChara builds for each shot.
    /// </summary>
    public GM_EnemyList.ENEMY _fireID;      // 弾ID.

    // タイマー.
    private float _attackTime;              // 攻撃時間.

    // その他.
    private GM_EnemyManager _clsEnemy;      // 敵を管理するクラスを使う.

    //------------------------------------.
    // 初期化.
    //------------------------------------.
    public override void init( float x, float y ) {
        base.init( x, y );
        // The first volley comes one interval after spawn.
        _attackTime = Time.time;
        _clsEnemy = GameObject.Find( "objEnemy" ).GetComponent<GM_EnemyManager>();
    }

    //-------------------------------------.
    // 座標を更新.
    //-------------------------------------.
    public override void update( float move ) {
        base.update( move );
        
        // 生きている間は行動を管理.
        if ( _state == GM_Enemy.STATE.DEAD ){
        }else{
            // スクロールに合わせて移動.
            movePosition( 0, -move);

            // 攻撃停止場所.
            if ( transform.position.y < ATTACK_STOP_POS_Y ){
                // Below the line the turret only scrolls and never fires again, since the timer is
                // not checked.
                return;
            }

            // 攻撃.
            float subTime = Time.time - _attackTime;
            // Fires at most one volley per frame however much time has passed.
            if ( subTime >= _attackInterval ){
                //--------------------.
                // 弾を発射座標情報の取得.
                //--------------------.  
                Vector3 playerPos = GameObject.Find( "objPlayer" ).transform.position;
                float xx = playerPos.x - transform.position.x;
                float yy = playerPos.y - transform.position.y;
                float rad = Mathf.Atan2( yy, xx );
                float deg = rad * Mathf.Rad2Deg;
                deg = getDeg360 ( deg );
                // Spawned at the turret's own position, since CREATE_FIRE_POS is (0, 0).
                GameObject clsFire = _clsEnemy.createChara( _fireID, transform.position.x + CREATE_FIRE_POS.x, transform.position.y + CREATE_FIRE_POS.y );
                clsFire.GetComponent<GM_Enemy_Fire00>().setDirection( deg + 0 );
                // With a base angle of 270, _attackRot 30 and one pair, the shots head 270, 300
                // and 240.
                for ( int idx = 1; idx <= _attackWay; idx++ ){
                    clsFire = _clsEnemy.createChara( _fireID, transform.position.x + CREATE_FIRE_POS.x, transform.position.y + CREATE_FIRE_POS.y );
                    clsFire.GetComponent<GM_Enemy_Fire00>().setDirection( deg + _attackRot * idx );
                    clsFire = _clsEnemy.createChara( _fireID, transform.position.x + CREATE_FIRE_POS.x, transform.position.y + CREATE_FIRE_POS.y );
                    clsFire.GetComponent<GM_Enemy_Fire00>().setDirection( deg - _attackRot * idx );
                }
                // Keeps the overshoot past the interval so volleys stay evenly spaced.
                _attackTime = Time.time - ( subTime - _attackInterval );
            }
        }
    }
}
