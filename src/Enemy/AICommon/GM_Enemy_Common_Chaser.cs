/*
 * Steers an enemy toward the player but only within the downward range of 225° to 315°. It then
 * syncs its Rigidbody2D to the new transform position. The scroll amount is not applied here.
 */
using UnityEngine;

public class GM_Enemy_Common_Chaser : GM_Enemy {
    // 移動の更新.
    protected override void updateMove( float move ) {
        // プレイヤーに向かって移動.
        Vector3 playerPos = GameObject.Find( "objPlayer" ).transform.position;
        float xx = playerPos.x - transform.position.x;
        float yy = playerPos.y - transform.position.y;
        float rad = Mathf.Atan2( yy, xx );
        float deg = rad * Mathf.Rad2Deg;
        // Atan2 returns -180..180, so negative angles are shifted into 0..360; for example -90
        // becomes 270.
        if ( deg < 0){
            deg = (deg % 360) + 360;
        }else if ( deg >= 360){
            deg %= 360;
        }
        
        // 移動方向を下向きに制限.
        if ( deg < 90 || 315 < deg ){
            // Angles below 90 or above 315 become 315; angles from 90 up to 225 become 225. So a
            // player straight to the right gives 315, and straight above gives 225.
            deg = 315;
        }else if ( deg < 225 ){
            deg = 225;
        }
        
         
        rad = deg * Mathf.Deg2Rad;
        
        _moveVec.x = _speed * Mathf.Cos( rad );
        _moveVec.y = _speed * Mathf.Sin( rad );

        movePosition ( _moveVec.x, _moveVec.y );
        Vector2 pos = new Vector2 ( transform.position.x, transform.position.y );
        GetComponent<Rigidbody2D>().MovePosition ( pos );
    }
}
