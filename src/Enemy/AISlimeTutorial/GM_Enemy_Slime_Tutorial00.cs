/*
 * A tutorial enemy that falls to a fixed height and stays there, with its own damage handling.
 * Hits below _damageBorder are ignored, non-lethal knockback always points straight up, and score
 * and SP go to GM_PlayerManager_Tutorial. The player object must carry that component.
 */
using UnityEngine;

public class GM_Enemy_Slime_Tutorial00 : GM_Enemy {
    // 止まる場所.
    private float _stopPosY;

    // 設定した値未満のダメージが入ってきたら適用しない.
    public int _damageBorder;
    
    //------------------------------------.
    // 初期化.
    //------------------------------------.
    public override void init( float x, float y ) {
        base.init( x, y );
        // The stop height is the spawn y offset by the anchor's y.
        _stopPosY = y + _anchorPoint.y;
    }

    // 移動の更新.
    protected override void updateMove( float move ) {
        movePosition ( 0, -_speed - move );
        
        // 止まる場所まで来たら止める.
        if ( transform.position.y < _stopPosY ){    // 止める.
            // Each call moves down and snaps back once below the stop height, which holds the
            // enemy there. Depth is recalculated only on the snap.
            setPositionY ( _stopPosY );
            changePositionZ();
        }
        Vector2 pos = new Vector2 ( transform.position.x, transform.position.y );
        GetComponent<Rigidbody2D>().MovePosition ( pos );
    }

    //-------------------------------------.
    // ダメージ計算.
    //-------------------------------------.
    public override void setDamage( Vector3 playerPos, int damage, float back, int time, bool addSP )
    {        
        // やられているときは何もなし.
        if ( _state == STATE.DEAD || ( transform.position.y >= ( DAMAGE_AREA_Y + _anchorPoint.y ) && damage < 99999999 ) ){
            // Ignored when already dead, or while still at or above DAMAGE_AREA_Y past the anchor,
            // unless the damage is at least 99999999.
            return;
        }
                
        // 設定した値未満のダメージは行かない.
        if ( damage < _damageBorder ){
            // With a border of 5, a hit of 3 changes nothing: no life loss, no flash, no SP.
            damage = 0;
            return;
        }

        // ダメージを受ける.
        _life -= damage;
        // Life never goes below 0. For example, life 10 hit for 12 ends at 0 and the enemy dies.
        if ( _life < 0 ){
            _life = 0;
        }
        // Keeps the longest knockback time of the hits received.
        if ( _timeBack < time ){
            _timeBack = time;
        }

        // ダメージ方向.
        float xx = playerPos.x - transform.position.x;
        float yy = playerPos.y - transform.position.y;
        float rad = Mathf.Atan2( yy, xx );
        // Adding 180 turns the enemy-to-player angle around, so the death flight points away from
        // the player.
        float deg = rad * Mathf.Rad2Deg + 180;
        rad = deg * Mathf.Deg2Rad;

        //--------------------.
        // ダメージが上限値に達したら死亡.
        //--------------------.
        if ( _life <= 0 ){
            _state = GM_Enemy.STATE.DEAD;
            _timeState = Time.time;
            _moveVec.x = MOVE_SPEED_DEAD * Mathf.Cos( rad );
            _moveVec.y = MOVE_SPEED_DEAD * Mathf.Sin( rad );

            //--------------------.
            // 死亡時の回転入れる.
            //--------------------.
            setRotation ( deg - 90 );
            // As a trigger, the dying body stops colliding physically.
            GetComponent<Collider2D>().isTrigger = true;

            //--------------------.
            // 各パーツの連動処理.
            //--------------------.
            setDeadAnime();
            setColor ( 1, 0, 0 );
            GM_PlayerManager_Tutorial clsPlayer = GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager_Tutorial>();
            clsPlayer.addScorePoint ( _score, _notKill );

            // 撃破時SPを貯める.            
            if ( addSP && !_notKill ){
                // SP for a kill is given only when the hit allows SP and the enemy is not marked
                // _notKill.
                clsPlayer.addSP_EnemyDead();
            }

            //--------------------.
            // 敵をやっつけたらアイテムに変わる.
            //--------------------.
            if ( _item.Length > 0 ){
                // 最初のアイテムは指定通りの位置に配置.
                GameObject.Find( "objItem" ).GetComponent<GM_ItemManager>().addItem( _item[0], transform.position.x, transform.position.y - _anchorPoint.y, _anchorPoint.x, _anchorPoint.y, false );
                
                // The first item uses the plain anchor offset with false; every further item uses
                // 1.5 times the anchor offset with true.
                for ( int idx = 1; idx < _item.Length; idx++ ){
                    GameObject.Find( "objItem" ).GetComponent<GM_ItemManager>().addItem( _item[idx], transform.position.x, transform.position.y - _anchorPoint.y, _anchorPoint.x * 1.5f, _anchorPoint.y * 1.5f, true );
                }
            }
        }else{
            _state = STATE.DAMAGE;
            _timeState = Time.time;
            //--------------------.
            // 時間ダメージアニメ.
            //--------------------.
            deg = 90;
            // Knockback is always straight up, whatever the player's position.
            rad = deg * Mathf.Deg2Rad;
            // A new knockback replaces the current one only if it is at least as strong, and a
            // _knockback of 0 turns it off.
            if ( _moveBack <= back && _knockback > 0 ){
                _moveBack = back;
                _moveVec.x = back * _knockback * Mathf.Cos( rad );
                _moveVec.y = back * _knockback * Mathf.Sin( rad );
            }
            // Resets the flash phase and shows red at once for the new damage period.
            _flgDamageAnime = false;
            setColor ( 1, 0, 0 );
            if ( addSP ){
                GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager_Tutorial>().addSP_EnemyDamage();
            }
        }
    }
}
