/*
 * Moves one collectible item: it normally falls by the scroll amount each frame, and while a
 * magnet effect is active it instead homes on the object named objPlayer at a speed that grows by
 * an acceleration up to a cap. Ending the magnet makes the acceleration negative at double size,
 * so the item slows until its speed drops below zero and it returns to falling. checkDelete
 * reports the item for removal once it is collected or has fallen below the screen.
 */
using UnityEngine;

/// <summary>
/// アイテム個々の挙動やパラメータを管理するクラス 
/// </summary>
public class GM_Item : CMN_ObjectBase
{
    //定数
    private const float DESTROY_POS_X = 3.7f;
    private const float DESTROY_POS_Y = 6.1f;

    //プレハブから設定するパラメータ
    public Vector2 _anchorPoint;    //アイテムが画面下に消える時の判定用中心点

    public int _score;      //獲得時のスコア加点値
    public int _money;      //獲得時の獲得金額上昇値

    //フィールドから設定するパラメータ
    private float _magnetSpeed;     //ブラシ磁石が反応した時の現在移動速度（動かしているのは自身）
    private float _magnetAccel;     //ブラシ磁石が反応した時の加速度
    private float _magnetMaxSpeed;  //ブラシ磁石が反応した時の最大速度
    private float _magnetRad;       //ブラシ磁石が反応した時のプレイヤーに向かう角度
    private bool _flgMagnet;        //ブラシ磁石の効果を受けているか
    private bool _flgPlayerDead;    //ブラシ磁石発動中にプレイヤーが死んだか
    private bool _flgDel;           //削除対象か

    //初期化処理
    void Awake()
    {
    }

    //初期設定（アイテムの出現設定）
    public void init(float x, float y)
    {
        _flgMagnet = false;
        _flgPlayerDead = false;
        _flgDel = false;

        setPosition(x, y);
    }

    //更新処理（アイテムの移動）
    public void update(float move)
    {
        if (_flgMagnet)
        {
            if (_flgPlayerDead == false)
            {
                //動いてるプレイヤーの位置を求めて、プレイヤーに向かう角度の値を更新させ続ける
                Vector3 playerPosition = GameObject.Find("objPlayer").transform.position;

                float x = playerPosition.x - transform.position.x;
                float y = playerPosition.y - transform.position.y;

                float radians = Mathf.Atan2(y, x);
                float degree = radians * Mathf.Rad2Deg;

                // Atan2 gives −180 to 180 degrees, so a negative angle is moved into 0–360, e.g.
                // −90 becomes 270, the same direction.
                if (degree < 0)
                {
                    degree = degree % 360 + 360;
                }
                else if (degree >= 360)
                {
                    degree = degree % 360;
                }

                // The angle is recomputed every frame while the player is alive, so the item keeps
                // turning toward a moving player.
                _magnetRad = degree * Mathf.Deg2Rad;
            }

            float moveX = _magnetSpeed * Mathf.Cos(_magnetRad);
            float moveY = _magnetSpeed * Mathf.Sin(_magnetRad);

            setPosition(transform.position.x + moveX, transform.position.y + moveY);
            _magnetSpeed += _magnetAccel;

            // The speed is capped at the value given by setMagnet; once a negative acceleration
            // drives it below zero, the magnet ends and the item resumes falling from where it is.
            if (_magnetSpeed > _magnetMaxSpeed)
            {
                _magnetSpeed = _magnetMaxSpeed;
            }
            else if (_magnetSpeed < 0)  //方向転換しかけた時
            {
                _magnetSpeed = 0;
                _flgMagnet = false;
            }
        }
        else
        {
            // A falling item uses only the base scroll amount passed in.
            setPositionY(transform.position.y - move);
        }
    }

    //プレイヤーがこのオブジェクトを獲得した時の処理
    public void setGetAction()
    {
        _flgDel = true;
    }

    //磁石状態の時に移動パラメータをセットするメソッド
    public void setMagnet(float accel, float speed)
    {
        //加速度を設定し直す。同じ磁石の効果を受けている時、
        //最大値を上書きしない様に最大値設定と動作確認は条件分岐で行う
        _magnetAccel = accel;

        // Repeated calls while already attracted only replace the acceleration, keeping the
        // current speed and cap.
        if (_flgMagnet)
        {
            return;
        }

        _magnetSpeed = 0.0f;
        _magnetMaxSpeed = speed;
        _flgMagnet = true;
    }

    //磁石状態が終了した時の処理
    public void endMagnet()
    {
        // E.g. an acceleration of 0.01 becomes −0.02, so the item decelerates twice as fast as it
        // sped up.
        _magnetAccel = -(_magnetAccel * 2);
    }

    //磁石状態の時にプレイヤーが倒された時の処理
    public void endMagnet_PlayerDead()
    {
        _flgPlayerDead = true;

        // Only a positive acceleration is flipped, so calling this after endMagnet does not turn
        // it positive again; the direction stays frozen at its last value.
        if (_magnetAccel > 0)
        {
            _magnetAccel = -(_magnetAccel * 2);
        }
    }

    //削除（画面外）処理
    public bool checkDelete()
    {
        // The item is removed once its anchor point reaches y −6.1 or lower, e.g. a position of
        // −6.0 with an anchor offset of −0.2 gives −6.2.
        if (transform.position.y + _anchorPoint.y <= -DESTROY_POS_Y)
        {
            _flgDel = true;
        }

        return _flgDel;
    }
}
