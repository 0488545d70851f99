/*
 * Falls straight down by _speed plus the scroll amount on each update, then syncs its Rigidbody2D
 * to the transform.
 */
using UnityEngine;

public class GM_Enemy_Common_Normal : GM_Enemy {
    // 移動の更新.
    protected override void updateMove( float move ) {
        movePosition ( 0, -_speed - move );
        Vector2 pos = new Vector2 ( transform.position.x, transform.position.y );
        GetComponent<Rigidbody2D>().MovePosition ( pos );
    }
}
