/*
 * An enemy whose life scales with the player's offense value and which falls straight down with
 * the scroll, syncing its Rigidbody2D.
 */
using UnityEngine;

public class GM_Enemy_SlimeGold : GM_Enemy {
    //--------.
    // 定数.
    //--------.
    private const float LIFE_DEFAULT = 500;

    //--------.
    // 初期化.
    //--------.
    public override void init( float x, float y ) {
        base.init( x, y );
        
        // プレイヤーの攻撃力に合わせて体力を決める.
        float offense = GameObject.Find( "objPlayer" ).GetComponent<GM_PlayerManager>().getOffense();
        // Runs after base.init, so it replaces the life set there; an offense of 2 gives 1000.
        _life = LIFE_DEFAULT * offense;
    }

    // 移動の更新.
    protected override void updateMove( float move ) {
        movePosition ( 0, -_speed - move );
        Vector2 pos = new Vector2 ( transform.position.x, transform.position.y );
        GetComponent<Rigidbody2D>().MovePosition ( pos );
    }
}
