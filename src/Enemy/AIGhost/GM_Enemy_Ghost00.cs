/*
 * Falls by _speed plus the scroll amount while stepping sideways by _speedX, and reverses its
 * sideways direction every _timeMoveX seconds. It then syncs its Rigidbody2D to the transform.
 */
using UnityEngine;

public class GM_Enemy_Ghost00 : GM_Enemy {

    // パラメータ.
    public float _speedX;          // 左右の移動速度.
    public float _timeMoveX;       // 左右の移動時間.
    private float _moveTime;        // 左右の移動経過時間.
    private float _vec;             // 方向ベクトル.

    // 初期化.
    public override void init( float x, float y ) {
        base.init( x, y );
        // Starting at half the period centres the zigzag on the spawn x. With _timeMoveX 2, the
        // first reversal comes after 1 s and every later one after 2 s.
        _moveTime = _timeMoveX / 2;
        _vec = 1;
    }

    // 移動の更新.
    protected override void updateMove( float move ) {
        _moveVec.x = _speedX;
        _moveVec.y = -_speed - move;

        // 左右に移動.
        movePosition ( _moveVec.x * _vec, _moveVec.y );
        Vector2 pos = new Vector2 ( transform.position.x, transform.position.y );
        GetComponent<Rigidbody2D>().MovePosition ( pos );

        // The reversal timing uses frame time, while each call moves a fixed distance.
        _moveTime += Time.deltaTime;
        if ( _moveTime >= _timeMoveX ){
            _vec *= -1;
            _moveTime = 0;
        }
    }
}
