/*
 * Runs the tutorial as a fixed series of practice steps, each ended by an instruction window. The
 * player first performs a start action; when the player manager reports PLAY, window 0 opens, and
 * closing window n starts the matching step and shows instruction image n, with _indexWindow
 * advancing once per window. Each step ends when the enemy manager switches to STOP, or for the
 * character change step when the change flag falls back to false, which opens the next window and
 * hides the previous image. Closing the seventh window loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// チュートリアルのロジッククラス
/// </summary>
public class GM_GameManager_Tutorial : MonoBehaviour
{
    /// <summary>
    /// WINDOW returns early in Update, so items, enemies and score displays do not advance while a
    /// window is open; the other states advance the player inside their own handler.
    /// </summary>
    public enum STATE
    {
        WINDOW,
        START,
        KNIGHT_NORMAL_ATTACK,
        KNIGHT_CHARGE_ATTACK,
        CHARA_CHANGE,
        WITCH_NORMAL_ATTACK,
        WITCH_CHARGE_ATTACK,
        SP_ATTACK
    }

    //定数
    private const float MOVE_DEFAULT = 0.02f;   //ゲームスクロールの1フレームあたりの基準移動量
    private const float CLEAR_TIME = 5.0f;      //敵を倒してから結果画面に映るまでの待機時間

    public const int MONEY_MAX = 99999999;      //所持金の最大値


    //読み込むオブジェクト
    public GM_PlayerManager_Tutorial _clsPlayer;    //自機を管理しているオブジェクト
    public GM_EnemyManager _clsEnemy;               //敵を管理しているオブジェクト
    public GM_ItemManager _clsItem;                 //アイテムを管理しているオブジェクト
    public GM_Score _clsScorePoint;                 //スコアを表示しているオブジェクト
    public GM_Score _clsScoreKill;                  //撃破スコアを表示しているオブジェクト
    public GM_Score _clsScoreMoney;                 //獲得金額を表示しているオブジェクト
    public CMN_WindowEnter[] _listWindowTutorial;   //チュートリアル専用ウィンドウ
    public GameObject[] _listInstructTutorial;      //操作説明の画像
    public GM_AudioBGM _clsAudioBGM;                //サウンドBGMの再生を管理しているオブジェクト
    public GM_AudioSE _clsAudioSE;                  //サウンドSEの再生を管理しているオブジェクト

    //内部で使用するオブジェクトを操作するためのメンバ
    private STATE _state;       //ゲームの状態
    /// <summary>
    /// Index of the window now open or the next to open; after a window closes it equals the number
    /// of windows closed, so the current step's instruction image is at _indexWindow - 1.
    /// </summary>
    private int _indexWindow;   //現在表示しているウィンドウの要素番号
    /// <summary>
    /// Holds last frame's flgCharaChange so update_CharaChange can detect it turning from true to
    /// false.
    /// </summary>
    private bool _flgAction;    //プレイヤーの操作が「勇者・魔女切り替え」かを判定する




    //初期化処理
    void Start()
    {
        //変数のリセット
        _state = STATE.START;
        _indexWindow = 0;
        _flgAction = false;

        //各オブジェクトの初期設定
        _clsPlayer.init();
        // The enemy manager is set up with the TUTORIAL stage value, which GM_Global defines after
        // the endless stages.
        _clsEnemy.init(GM_Global.STAGE.TUTORIAL);
        _clsScorePoint.init();
        _clsScoreKill.init();
        _clsScoreMoney.init();

        // Every window is initialised and every instruction image hidden before the first step, so
        // only the image for the active step is shown later.
        for (int i = 0, iLen = _listWindowTutorial.Length; i < iLen; i++)
        {
            _listWindowTutorial[i].init();
        }

        for (int i = 0, iLen = _listInstructTutorial.Length; i < iLen; i++)
        {
            _listInstructTutorial[i].SetActive(false);
        }

        _clsAudioBGM.play(GM_AudioBGM.KIND.FIELD_00);
    }

    //更新処理
    void Update()
    {
        switch (_state)
        {
            case STATE.WINDOW:
                update_Window();
                return;

            case STATE.START:
                update_Start();
                break;

            case STATE.KNIGHT_NORMAL_ATTACK:
                update_KnightNormalAttack();
                break;

            case STATE.KNIGHT_CHARGE_ATTACK:
                update_KnightChargeAttack();
                break;

            case STATE.CHARA_CHANGE:
                update_CharaChange();
                break;

            case STATE.WITCH_NORMAL_ATTACK:
                update_WitchNormalAttack();
                break;

            case STATE.WITCH_CHARGE_ATTACK:
                update_WitchChargeAttack();
                break;

            case STATE.SP_ATTACK:
                update_SPAttack();
                break;
        }

        // The player is not updated here; each step handler calls its update with the step's state
        // before this speed is read.
        int playerSpeed = _clsPlayer.getSpeed();

        _clsItem.update(MOVE_DEFAULT, playerSpeed);
        _clsEnemy.update(MOVE_DEFAULT, playerSpeed);

        _clsScorePoint.setScore(_clsPlayer.scorePoint);
        _clsScoreKill.setScore(_clsPlayer.scoreKill);
        _clsScoreMoney.setScore(_clsPlayer.scoreMoney);
    }


    #region 更新処理_ステート別
    //ウィンドウ表示中の更新処理
    private void update_Window()
    {
        // When the open window's update returns true, the step is chosen from its index: 0 →
        // knight normal attack, 1 → knight charge, 2 → character change, 3 → witch normal, 4 →
        // witch charge, 5 → SP attack, 6 → end.
        if (_listWindowTutorial[_indexWindow].update())
        {
            switch (_indexWindow)
            {
                case 0:
                    _state = STATE.KNIGHT_NORMAL_ATTACK;
                    break;

                case 1:
                    _state = STATE.KNIGHT_CHARGE_ATTACK;
                    // Steps 1, 3, 4 and 5 call startSpawn on the enemy manager; steps 0 and 2 do
                    // not.
                    _clsEnemy.startSpawn();
                    break;

                case 2:
                    _state = STATE.CHARA_CHANGE;
                    break;

                case 3:
                    _state = STATE.WITCH_NORMAL_ATTACK;
                    _clsEnemy.startSpawn();
                    break;

                case 4:
                    _state = STATE.WITCH_CHARGE_ATTACK;
                    _clsEnemy.startSpawn();
                    break;

                case 5:
                    _state = STATE.SP_ATTACK;
                    _clsEnemy.startSpawn();
                    break;

                // Returns before the instruction list is indexed, so seven windows need only six
                // instruction images, indices 0 to 5.
                case 6:
                    endGame();
                    return;
            }

            _listInstructTutorial[_indexWindow].SetActive(true);
            _indexWindow++;

            // Puts time back to normal for the new step once the window is closed.
            Time.timeScale = 1;
        }
    }

    //開始行動後の更新処理
    private void update_Start()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.START);

        // The start step ends as soon as the player manager reports PLAY, which opens window 0.
        if (_clsPlayer.state == GM_PlayerManager.STATE.PLAY)
        {
            setState_Window();
        }
    }

    //勇者の通常攻撃後の更新処理
    private void update_KnightNormalAttack()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.KNIGHT_NORMAL_ATTACK);

        // Requires flgStateChange, so the window opens on the frame the enemy manager changes to
        // STOP.
        if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.STOP)
        {
            setState_Window();
        }
    }

    //勇者の溜め攻撃後の更新処理
    private void update_KnightChargeAttack()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.KNIGHT_CHARGE_ATTACK);

        if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.STOP)
        {
            setState_Window();
        }
    }

    //勇者・魔女切替後の更新処理
    private void update_CharaChange()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.CHARA_CHANGE);

        // Fires on a falling edge: if flgCharaChange reads false, true, true, false over four
        // frames, the window opens on the fourth.
        if (_flgAction && _clsPlayer.flgCharaChange == false)
        {
            setState_Window();
        }

        // Stored after the check so the comparison always uses the previous frame's value.
        _flgAction = _clsPlayer.flgCharaChange;
    }

    //魔女の通常攻撃後の更新処理
    private void update_WitchNormalAttack()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.WITCH_NORMAL_ATTACK);

        if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.STOP)
        {
            setState_Window();
        }
    }

    //魔女の溜め攻撃後の更新処理
    private void update_WitchChargeAttack()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.WITCH_CHARGE_ATTACK);

        if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.STOP)
        {
            setState_Window();
            // Fills SP so the SP attack step that follows can be performed.
            _clsPlayer.addSP_Max(); //SP最大値アイテムを獲得と同じ挙動に
        }
    }

    //SP攻撃後の更新処理
    private void update_SPAttack()
    {
        _clsPlayer.update(MOVE_DEFAULT, STATE.SP_ATTACK);

        if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.STOP)
        {
            setState_Window();
            // The progress flag is saved when the SP step ends, before the final window is closed.
            saveData();
        }
    }
    #endregion


    /// <summary>
    /// チュートリアル専用ウィンドウを表示させる時の設定
    /// </summary>
    private void setState_Window()
    {
        _state = STATE.WINDOW;
        _listWindowTutorial[_indexWindow].open();

        // At index 0 no step has run yet, so there is no earlier image to hide.
        if (_indexWindow > 0)
        {
            //直前の操作説明を非表示にする
            _listInstructTutorial[_indexWindow - 1].SetActive(false);
        }
    }

    /// <summary>
    /// チュートリアル終了時、チュートリアルを1回でも終えたかの情報を保存する
    /// </summary>
    public void saveData()
    {
        CMN_SaveData.setData(CMN_SaveData.SAVE_ID.FLAG_PROGRESS, 1);
    }

    /// <summary>
    /// ゲーム終了時の処理を実施するメソッド
    /// </summary>
    public void endGame()
    {
        // Loads the menu without touching any GM_Global object.
        SceneManager.LoadScene("Menu_Load");
    }
}
