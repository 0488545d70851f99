/*
 * Moves a minion in two phases: it falls straight down to y 2.3, then steps toward the player each
 * update. The chase heading is held to the downward quarter between 225 and 315 degrees. A
 * knockback flashes the body red and white, then puts the minion back in IN, which hands over to
 * CHASER as soon as it is at or below 2.3.
 */
using UnityEngine;

public class GM_Enemy_Boss_Serpent_Zako00 : GM_Enemy
{
    private const float STOP_POS_Y = 2.3f;  // 停止位置Y.

    // 行動.
    public enum ACTION {
        IN,
        CHASER,
    }

    private ACTION _action;

    // 初期化.
    public override void init(float x, float y)
    {
        base.init(x, y);
        _action = ACTION.IN;
    }

    // 通常時(死んでなくて,ノックバック中でない)の動き.
    protected override void updateMove(float move)
    {
        // 動きの切り替え.
        switch(_action)
        {
            case ACTION.IN:
                update_ActionIn();
                break;

            case ACTION.CHASER:
                update_ActionChaser();
                break;

            default:
                break;
        }
    }

    // ノックバック中の動き.
    protected override void updateDamage(float move)
    {
        // 移動.
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        // The knockback step applies _moveVec and also subtracts move from y.
        Vector2 next = new Vector2(body.position.x + _moveVec.x, body.position.y + _moveVec.y - move);
        body.MovePosition(next);

        //ノックバック中設定.
        if (_flgDamageAnime)
        {
            setColor(1.0f, 1.0f, 1.0f);
        }
        else
        {
            setColor(1.0f, 0.0f, 0.0f);
        }

        // ノックバック終了.
        _flgDamageAnime = !_flgDamageAnime;
        if (_countBack >= _timeBack)
        {
            _state = STATE.MOVE;
            _moveBack = 0.0f;
            _timeBack = 0;
            _countBack = 0;
            setColor(1.0f, 1.0f, 1.0f);

            //位置の更新.
            body = GetComponent<Rigidbody2D>();
            body.MovePosition(body.position);

            // Resetting to IN lets a minion knocked above 2.3 fall back first; below that height
            // it chases again on the next call.
            _action = ACTION.IN;
        }
        else
        {
            _countBack++;
        }
    }

    // 動作(IN).
    void update_ActionIn()
    {
        //下限値の判定.
        if (transform.position.y <= STOP_POS_Y)
        {
            _action = ACTION.CHASER;
            return;
        }

        movePosition(0, -_speed);   // 落ちる.
        Vector2 next = new Vector2(transform.position.x, transform.position.y);
        // The Rigidbody2D is sent to the transform position set by movePosition().
        GetComponent<Rigidbody2D>().MovePosition(next);
    }

    // 動作(CHASER.追いかける).
    void update_ActionChaser()
    {
        //プレイヤーの現在座標を取得.
        Vector3 pos = GameObject.Find("objPlayer").transform.position;

        //Enemyから見たプレイヤーの角度を求める.
            
        //プレイヤーと敵のx距離を求める.
        float vec_x = pos.x - this.transform.position.x;

        //プレイヤーと敵のy距離を求める.
        float vec_y = pos.y - this.transform.position.y;

        //プレイヤーと敵のx,y距離から攻撃ベクトルを求める.
        float atan = Mathf.Atan2(vec_y, vec_x);

        //ここで角度を求める.
        float angle = atan * Mathf.Rad2Deg;
        // 0-359°のあいだにおさめる.
        if (angle < 0)
        {
            angle = angle % 360 + 360;
        }
        else if (angle >= 360)
        {
            angle %= 360;
        }

        // 角度の修正.
        if (angle < 90 || 315 < angle)
        {
            angle = 315;
        }
        else if (angle < 225)
        {
            angle = 225;
        }

        // ラジアンに戻す.
        atan = angle * Mathf.Deg2Rad;
        _moveVec.x = _speed * Mathf.Cos(atan);
        _moveVec.y = _speed * Mathf.Sin(atan);

        // 移動.
        movePosition(_moveVec.x, _moveVec.y);
        Vector2 next = new Vector2(transform.position.x, transform.position.y);
        GetComponent<Rigidbody2D>().MovePosition(next);

        
    }
}
