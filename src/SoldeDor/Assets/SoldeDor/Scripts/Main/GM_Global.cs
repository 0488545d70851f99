/*
 * Keeps the selected stage in a component that survives scene loads until destroy is called.
 */
using UnityEngine;

public class GM_Global : MonoBehaviour
{
    public enum STAGE
    {
        ST01 = 0,
        ST02,
        ST03,
        ST04,
        ST05,
        ST06,
        ST07,
        ST08,
        ST09,

        /// <summary>
        /// The explicit 9 and 18 equal the values the enum would assign anyway, so the stages run 0
        /// to 21 without gaps and TUTORIAL is 22.
        /// </summary>
        ST11 = 9,
        ST12,
        ST13,
        ST14,
        ST15,
        ST16,
        ST17,
        ST18,
        ST19,

        ENDLESS01 = 18,
        ENDLESS02,
        ENDLESS03,
        ENDLESS04,

        TUTORIAL
    }

    private STAGE _selectStage;

    public STAGE selectStage
    {
        get { return _selectStage; }
        set { _selectStage = value; }
    }


    //初期化処理（1回のみ）
    void Awake()
    {
        //今から呼び出すオブジェクトはシーン遷移で消さないための命令文
        DontDestroyOnLoad(this);
    }


    //オブジェクトを消すメソッド（ゲーム終了時にオブジェクトを削除することで初期化させる）
    public void destroy()
    {
        Destroy(gameObject);
    }
}
