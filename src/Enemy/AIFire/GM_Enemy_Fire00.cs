/*
 * A projectile enemy that flies at a constant velocity set by setDirection. It is deleted once it
 * rises more than DESTROY_POS_Y1 above its anchor, or in the first dead update after defeat.
 */
using UnityEngine;

public class GM_Enemy_Fire00 : GM_Enemy {
    // 方向に合わせて動く
    public void setDirection ( float deg ) {
        // This is the only place here that sets _moveVec, so a spawner must call it after
        // creation, as GM_Enemy_Worm00 does. The sprite rotation is the heading plus 90.
        float rad = getDeg360 ( deg ) * Mathf.Deg2Rad;
        _moveVec.x = _speed * Mathf.Cos( rad );
    _moveVec.y = _speed * Mathf.Sin( rad );

    //--------------------.
    // 回転.
    //--------------------.
        setRotation ( deg + 90 );
        setPositionZ ( 400 );
    }

    // 移動の更新.
    protected override void updateMove( float move ) {
    }

    // 座標を更新.
    public override void update( float move ) {
        base.update( move );
        
        // 生きている間は行動を管理.
        if ( _state == GM_Enemy.STATE.DEAD ){
        }else{
            // updateMove is empty, so the velocity is applied only here, each frame while alive.
            addPosition( _moveVec.x, _moveVec.y );

            // 設定の場所を通り過ぎたら削除.
            if ( ( transform.position.y - _anchorPoint.y ) > DESTROY_POS_Y1 ){
                _flgDel = true;
            }
        }
    }

    //-------------------------------------.
    // やられているときの更新.
    //-------------------------------------.
    protected override void updateDead( float move ) {
        // No death delay: the first dead update flags removal.
        _flgDel = true;
    }
}
