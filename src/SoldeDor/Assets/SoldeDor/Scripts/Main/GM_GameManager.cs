/*
 * Runs one stage of play as a state machine driven from Update. Start reads the selected stage
 * from the persistent GM_Global object, or sends the player back to the title loader when it is
 * missing, then places the HUD buttons and initialises the player, enemy, background and score
 * displays. In the playing, dead and clear states the player is advanced first each frame and its
 * speed then scales item, enemy and background movement; the pause, result and ad states skip that
 * movement. Entering the result screen saves money, high scores and first clears and sets the ad
 * chance, and the result window's choice leads to the menu scene or, after a finished ad, another
 * loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// ゲームメインのロジッククラス
/// </summary>
public class GM_GameManager : MonoBehaviour
{
    //ゲームのステート
    private enum STATE
    {
        /// <summary>
        /// PLAY, DEAD and CLEAR fall through to the per-frame movement in Update; PAUSE, RESULT,
        /// AD_INIT_FAILED and AD_PLAY return early, so the field does not move in them.
        /// </summary>
        PLAY,
        DEAD,
        CLEAR,
        PAUSE,
        RESULT,
        AD_INIT_FAILED,
        AD_PLAY
    }

    //定数
    private const float MOVE_DEFAULT = 0.02f;   //ゲームスクロールの1フレームあたりの基準移動量
    /// <summary>
    /// Compared with Time.time minus _time, where _time is taken on the frame the player is found
    /// dead.
    /// </summary>
    private const float DEAD_TIME = 2.0f;       //プレイヤーが死んでから結果画面に映るまでの待機時間
    private const float CLEAR_TIME = 5.0f;      //敵を倒してから結果画面に映るまでの待機時間

    /// <summary>
    /// saveData clamps the stored money to this value after adding the run's earnings.
    /// </summary>
    public const int MONEY_MAX = 99999999;      //所持金の最大値
    /// <summary>
    /// Used by saveData only when the ITEM_DOLL save value is 1, and also passed to the result
    /// window.
    /// </summary>
    public const int MONEY_DOLL_RATIO = 4;      //所持金アイテム「扶桑人形」の効果の倍率

    /// <summary>
    /// setState_Result compares the saved AD_COUNT with AD_COUNT_MIN - 1, so with 3 a stored count
    /// of 0 or 1 forces the ad chance to zero unless the chance is already 1.0.
    /// </summary>
    private const int AD_COUNT_MIN = 3;         //結果画面を表示して広告を見てもらうまでの最小回数

    /// <summary>
    /// update_Clear replaces this clear chance with 1.0 on a first clear of a numbered stage, or
    /// 0.0 for stages 9 and 19.
    /// </summary>
    private const float AD_PROBABILITY_NOT_CLEAR = 0.5f;    //ゲームをクリアせず結果画面を表示した時の広告の表示確率
    private const float AD_PROBABILITY_CLEAR = 0.7f;        //ゲームをクリアした時の広告の表示確率

    //読み込むオブジェクト
    public CMN_Button _btnPause;            //ポーズボタン
    public GM_PlayerManager _clsPlayer;     //自機を管理しているオブジェクト
    public GM_EnemyManager _clsEnemy;       //敵を管理しているオブジェクト
    public GM_ItemManager _clsItem;         //アイテムを管理しているオブジェクト
    public GM_BG _clsBG;                    //背景の表示を管理しているオブジェクト
    public GM_Score _clsScorePoint;         //スコアを表示しているオブジェクト
    public GM_Score _clsScoreKill;          //撃破スコアを表示しているオブジェクト
    public GM_Score _clsScoreMoney;         //獲得金額を表示しているオブジェクト
    public GM_PauseWindow _clsPauseWindow;      //ポーズ画面
    public GM_ResultWindow _clsResultWindow;    //結果画面
    public GM_WarningWindow _clsWarningWindow;  //ボス登場直前に映る警告画面
    public GameObject _objClearWindow;      //ステージクリア画面のオブジェクト
    public GM_AudioBGM _clsAudioBGM;        //サウンドBGMの再生を管理しているオブジェクト
    public GM_AudioSE _clsAudioSE;          //サウンドSEの再生を管理しているオブジェクト
    /// <summary>
    /// Instantiated only inside setState_Result, and only when ads are ready and the ad chance
    /// survives the count check.
    /// </summary>
    public GameObject _pfUnityAds;          //UnityAdsの広告表示に使用するオブジェクトのプレハブ

    //内部で使用するオブジェクトを操作するためのメンバ
    private GM_Global _clsGlobal;           //選択したステージ等のデータを保持しているグローバルクラス
    /// <summary>
    /// Holds Time.time from the moment the state became DEAD or CLEAR; the waits in update_Dead and
    /// update_Clear measure from it.
    /// </summary>
    private float _time;                    //時間
    private STATE _state;                   //ゲームの状態
    /// <summary>
    /// Stays null until setState_Result creates the ad object; update_Result, update_AdInitFailed
    /// and update_AdPlay all use it.
    /// </summary>
    private Ad_UnityAds _clsAds;            //結果画面での広告表示を管理しているオブジェクト

    //ボタンホップ有効時の、位置設定
    private readonly Vector2 LAYOUT_POS_STATUS_WINDOW = new Vector2(-1.50f, -4.68f);    //HPとSPのゲージを表示する窓
    private readonly Vector2 LAYOUT_POS_BTN_SP = new Vector2(1.20f, -5.04f);            //SP攻撃ボタン
    private readonly Vector2 LAYOUT_POS_BTN_CHANGE = new Vector2(2.70f, -5.04f);        //勇者／魔女切り替えボタン




    //初期化処理
    void Start()
    {
        //グローバルクラスを取得
        GameObject objGlobal = GameObject.Find("objGlobal");

        //変数のリセット
        if (objGlobal == null)
        {
            //グローバルクラスがない場合、ロード画面に遷移させる
            SceneManager.LoadScene("Title_Load");
            _clsGlobal = null;
            return;
        }
        else
        {
            //グローバルクラスを取得
            _clsGlobal = objGlobal.GetComponent<GM_Global>();
        }

        // Reset only after the global object is found, so the early return above leaves the state
        // unset and Update's null check keeps it from being used.
        _time = 0.0f;
        _state = STATE.PLAY;


        //左右ボタンホップ有効だったら、ボタンの位置セット
        setLayout();


        //各オブジェクトの初期設定
        _clsPlayer.init();
        // The enemy manager and background are set up from the same selected stage that saveData
        // and update_Clear later map to save keys and stage numbers.
        _clsEnemy.init(_clsGlobal.selectStage);
        _clsBG.init(_clsGlobal.selectStage);

        // Kept hidden until the enemy manager reports CLEAR, and hidden again in update_Clear just
        // before the result screen opens.
        _objClearWindow.SetActive(false);
        _clsScorePoint.init();
        _clsScoreKill.init();
        _clsScoreMoney.init();
    }

    //更新処理
    void Update()
    {
        if (_clsGlobal == null)
        {
            //ロード画面に遷移している過程で実行されるので、処理をしない
            return;
        }

        // The state handlers may change _state; a handler that switches into PAUSE or RESULT still
        // lets the rest of this frame's movement run, because the case chosen here was the old
        // state.
        switch (_state)
        {
            case STATE.PLAY:
                update_Play();
                break;

            case STATE.DEAD:
                update_Dead();
                break;

            case STATE.CLEAR:
                update_Clear();
                break;

            case STATE.PAUSE:
                update_Pause();
                return;

            case STATE.RESULT:
                update_Result();
                return;

            case STATE.AD_INIT_FAILED:
                update_AdInitFailed();
                return;

            case STATE.AD_PLAY:
                update_AdPlay();
                return;
        }


        // The player is updated before getSpeed is read so items, enemies and background use this
        // frame's speed.
        _clsPlayer.update(MOVE_DEFAULT);
        int playerSpeed = _clsPlayer.getSpeed();

        _clsItem.update(MOVE_DEFAULT, playerSpeed);
        _clsEnemy.update(MOVE_DEFAULT, playerSpeed);

        // The background gets a distance rather than a base amount, e.g. speed 2 gives 0.02 × 2 =
        // 0.04 this frame.
        _clsBG.update(MOVE_DEFAULT * playerSpeed);

        // Score displays are refreshed in DEAD and CLEAR too, so points gained after death or
        // during the clear wait still show.
        _clsScorePoint.setScore(_clsPlayer.scorePoint);
        _clsScoreKill.setScore(_clsPlayer.scoreKill);
        _clsScoreMoney.setScore(_clsPlayer.scoreMoney);
    }


    #region 更新処理_ステート別
    //ゲーム中の更新処理
    private void update_Play()
    {
        // Branches are exclusive and the pause button is checked first, so a death or enemy state
        // change on the same frame is handled on a later frame after resuming.
        if (_btnPause.checkTouch_Single() == CMN_Touch.TOUCH_STATE.BEGAN)
        {
            //ポーズボタンが押された時

            //ゲーム再開までの時間の計測に影響しないよう、時差を停止
            _state = STATE.PAUSE;
            Time.timeScale = 0;
            _btnPause.setButtonOn();

            _clsPauseWindow.init();

            //再開時に再度SE/BGMを再生させるため、SE/BGMを中断
            _clsAudioSE.pause();
            _clsAudioBGM.pause();
        }
        else if (_clsPlayer.state == GM_PlayerManager.STATE.DEAD)
        {
            //プレイヤーが死んだ時
            _state = STATE.DEAD;
            // Time.time is scaled time, and timeScale is still 1 here, so the two-second wait runs
            // in game time.
            _time = Time.time;
        }
        else if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.SPAWN)
        {
            //通常の道中に戻った時
            _clsBG.endBossBG();
            // Each enemy branch also needs flgStateChange, so the background and music switch on
            // frames where the enemy manager reports a change, not on every frame it stays in that
            // state.
            _clsPlayer.setSpeed_Normal();
            _clsAudioBGM.play(GM_AudioBGM.KIND.FIELD_00);
        }
        else if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.WARNING)
        {
            //ボス登場直前の警告
            _clsWarningWindow.play();
            _clsAudioBGM.play(GM_AudioBGM.KIND.BOSS_WARNING);
        }
        else if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.BOSS_BATTLE)
        {
            //ボス戦開始
            _clsBG.startBossBG();
            _clsAudioBGM.play(GM_AudioBGM.KIND.BOSS_NORMAL);
        }
        else if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.LAST_BOSS_BATTLE)
        {
            //ラスボス戦開始
            _clsBG.startBossBG();
            _clsAudioBGM.play(GM_AudioBGM.KIND.BOSS_LAST);
        }
        else if (_clsEnemy.flgStateChange && _clsEnemy.state == GM_EnemyManager.STATE.CLEAR)
        {
            //ステージクリア時
            _state = STATE.CLEAR;
            // Starts the CLEAR_TIME wait; the clear window and jingle stay up during it while the
            // field keeps moving.
            _time = Time.time;
            _clsBG.endBossBG();
            _objClearWindow.SetActive(true);
            _clsAudioBGM.play(GM_AudioBGM.KIND.JINGLE_CLEAR_00);
        }
    }

    //プレイヤーが死んだ時の更新処理
    private void update_Dead()
    {
        // E.g. death recorded at Time.time 10.3 opens the result screen on the first frame at or
        // after 12.3, with the not-cleared ad chance.
        if (Time.time - _time >= DEAD_TIME)
        {
            //規定の秒数が経過した時、結果画面へ
            setState_Result(false, true, AD_PROBABILITY_NOT_CLEAR);
        }
    }

    //ステージをクリアした時の更新処理
    private void update_Clear()
    {
        if (Time.time - _time >= CLEAR_TIME)
        {
            //規定の秒数が経過した時、結果画面へ
            int stage = 0;
            // Starts at the normal clear chance; only a first clear below changes it.
            float probabilityAd = AD_PROBABILITY_CLEAR;

            // Endless stages and the tutorial have no case here, so stage stays 0 and the
            // first-clear check and its save are skipped.
            switch (_clsGlobal.selectStage)
            {
                case GM_Global.STAGE.ST01:
                    stage = 1; break;

                case GM_Global.STAGE.ST02:
                    stage = 2; break;

                case GM_Global.STAGE.ST03:
                    stage = 3; break;

                case GM_Global.STAGE.ST04:
                    stage = 4; break;

                case GM_Global.STAGE.ST05:
                    stage = 5; break;

                case GM_Global.STAGE.ST06:
                    stage = 6; break;

                case GM_Global.STAGE.ST07:
                    stage = 7; break;

                case GM_Global.STAGE.ST08:
                    stage = 8; break;

                case GM_Global.STAGE.ST09:
                    stage = 9; break;

                case GM_Global.STAGE.ST11:
                    stage = 11; break;

                case GM_Global.STAGE.ST12:
                    stage = 12; break;

                case GM_Global.STAGE.ST13:
                    stage = 13; break;

                case GM_Global.STAGE.ST14:
                    stage = 14; break;

                case GM_Global.STAGE.ST15:
                    stage = 15; break;

                case GM_Global.STAGE.ST16:
                    stage = 16; break;

                case GM_Global.STAGE.ST17:
                    stage = 17; break;

                case GM_Global.STAGE.ST18:
                    stage = 18; break;

                case GM_Global.STAGE.ST19:
                    stage = 19; break;
            }


            //初クリア判定
            if (stage > 0)
            {
                //ノーマルクエストを初クリアしていたかの判定
                int isClear = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.CLEAR_STAGE);

                // CLEAR_STAGE holds the highest stage number cleared so far; e.g. stored 3 and
                // clearing stage 4 saves 4, while replaying stage 2 keeps 3 and the chance stays
                // 0.7. Because stages 11–19 use higher numbers, clearing stage 5 after stage 11 is
                // not treated as a first clear.
                if (stage > isClear)
                {
                    CMN_SaveData.setData(CMN_SaveData.SAVE_ID.CLEAR_STAGE, stage);
                    // A first clear bypasses the AD_COUNT threshold in setState_Result, which
                    // applies only to chances below 1.0.
                    probabilityAd = 1.0f;

                    //9-9と19-9は広告を流さない
                    if (stage == 9 || stage == 19)
                    {
                        probabilityAd = 0.0f;
                    }

                    //解析イベント
                    string areaName = getStageName(_clsGlobal.selectStage);
                    // Sent only on a first clear, in addition to the result event that saveData
                    // always sends for known stages.
                    string eventName = "FirstTimeClear";
                    Dictionary<string, object> eventDictionary = new Dictionary<string, object>();
                    eventDictionary.Add("StageName", areaName);
                    Analytics.CustomEvent(eventName, eventDictionary);
                }
            }

            // The clear window is hidden before setState_Result stops time, so it does not stay
            // over the result screen.
            _objClearWindow.SetActive(false);
            setState_Result(true, true, probabilityAd);
        }
    }

    //ポーズ画面の更新処理
    private void update_Pause()
    {
        // Runs with timeScale 0, so it does not rely on scaled time.
        GM_PauseWindow.BUTTON clickButton = _clsPauseWindow.update();

        // RESUME undoes the pause steps from update_Play; TITLE goes to the result screen as not
        // cleared with ads off, so the run's money and scores are still saved.
        if (clickButton == GM_PauseWindow.BUTTON.RESUME)
        {
            //ゲームを再開した時

            //処理停止時にタイムスケールも停止したため、復活させる
            _state = STATE.PLAY;
            Time.timeScale = 1;
            _btnPause.setButtonOff();

            //中断していたSE/BGMを再開させる
            _clsAudioSE.resume();
            _clsAudioBGM.resume();
        }
        else if (clickButton == GM_PauseWindow.BUTTON.TITLE)
        {
            //タイトルに戻る時
            setState_Result(false, false, 0.0f);
        }
    }

    //結果画面の更新処理
    private void update_Result()
    {
        // Runs while timeScale is 0, set by setState_Result.
        GM_ResultWindow.BUTTON clickButton = _clsResultWindow.update();

        // END destroys the global object and loads the menu; PLAY_CM asks the ad object to show,
        // moving to AD_PLAY when show returns true and to AD_INIT_FAILED otherwise.
        if (clickButton == GM_ResultWindow.BUTTON.END)
        {
            //「タイトルへ戻る」ボタンを押した時
            endGame();
        }
        else if (clickButton == GM_ResultWindow.BUTTON.PLAY_CM)
        {
            //広告を見るボタンを押した時
            if (_clsAds.show())
            {
                _state = STATE.AD_PLAY;
            }
            else
            {
                _state = STATE.AD_INIT_FAILED;
            }
        }
    }

    //広告の表示に失敗した時の更新処理
    private void update_AdInitFailed()
    {
        // Returns to the result screen once the ad object's update returns true.
        if (_clsAds.update())
        {
            _state = STATE.RESULT;
        }
    }

    //広告再生中の更新処理
    private void update_AdPlay()
    {
        Ad_UnityAds.STATE state = _clsAds.state;

        // A failed ad ends the game once the ad object's update returns true; a finished ad loads
        // the loading scene used after ads; other ad states just wait.
        if (state == Ad_UnityAds.STATE.PLAY_FAILED)
        {
            //失敗時
            if (_clsAds.update())
            {
                endGame();
            }
        }
        else if (state == Ad_UnityAds.STATE.PLAY_FINISH)
        {
            //再生完了時
            loadAdGame();
        }
    }
    #endregion


    /// <summary>
    /// ボタンの配置を縦持ち左右ボタン配置の場合に、
    /// ボタンの位置設定を反転させるメソッド
    /// </summary>
    private void setLayout()
    {
        // GameObject.Find returns null when no active object has the name, so these three objects
        // must exist and be active in the scene before Start runs.
        GameObject objHPandSPposition = GameObject.Find("State_HP&SPGauge");
        GameObject objBtnSP = GameObject.Find("BtnAttackSP");
        GameObject objBtnChange = GameObject.Find("BtnCharaChange");

        int layout = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.OPTION_BTN_LAYOUT);

        // Layout 1 mirrors each x position across 0, e.g. the SP button goes from x 1.20 to -1.20;
        // any other stored value uses the defaults. The z coordinate of each object is kept.
        if (layout == 1)
        {
            // Writes world positions, so any parent offset is overridden.
            objHPandSPposition.transform.position = new Vector3(LAYOUT_POS_STATUS_WINDOW.x * -1.0f, LAYOUT_POS_STATUS_WINDOW.y, objHPandSPposition.transform.position.z);
            objBtnSP.transform.position = new Vector3(LAYOUT_POS_BTN_SP.x * -1.0f, LAYOUT_POS_BTN_SP.y, objBtnSP.transform.position.z);
            objBtnChange.transform.position = new Vector3(LAYOUT_POS_BTN_CHANGE.x * -1.0f, LAYOUT_POS_BTN_CHANGE.y, objBtnChange.transform.position.z);
        }
        else
        {
            objHPandSPposition.transform.position = new Vector3(LAYOUT_POS_STATUS_WINDOW.x, LAYOUT_POS_STATUS_WINDOW.y, objHPandSPposition.transform.position.z);
            objBtnSP.transform.position = new Vector3(LAYOUT_POS_BTN_SP.x, LAYOUT_POS_BTN_SP.y, objBtnSP.transform.position.z);
            objBtnChange.transform.position = new Vector3(LAYOUT_POS_BTN_CHANGE.x, LAYOUT_POS_BTN_CHANGE.y, objBtnChange.transform.position.z);
        }
    }

    /// <summary>
    /// ステートを結果表示画面の更新時に設定するメソッド
    /// </summary>
    /// <param name="flgClear">ステージクリアしたか否か</param>
    /// <param name="flgAd">広告を表示させるか</param>
    /// <param name="probabilityAd">広告の表示確率(0.0〜1.0)</param>
    public void setState_Result(bool flgClear, bool flgAd, float probabilityAd)
    {
        // Setting the state and stopping time first freezes the field before saving and showing
        // results.
        _state = STATE.RESULT;
        Time.timeScale = 0;

        //結果データを保存（今回のスコアが最高値かも確認する）
        int oldScore = saveData(flgClear);

        // Read before the decision below, so the later save writes adCount + 1 based on the value
        // at this call.
        int adCount = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.AD_COUNT);
        if (flgAd)
        {
            //広告が読み込み出来たかを確認
            if (Ad_UnityAds.isReady())
            {
                // E.g. with a 0.5 chance: saved count 0 → chance 0, count saved as 1; count 1 →
                // chance 0, saved 2; count 2 → ad object created and 0.5 kept. A 1.0 chance skips
                // this check. When ads are not ready, the chance is passed on unchanged and no ad
                // object is created.
                if (probabilityAd < 1.0f && adCount < AD_COUNT_MIN - 1)
                {
                    //確率を1.0未満で計算させる時、規定回数を超えているかの確認
                    probabilityAd = 0.0f;
                }
                else
                {
                    //広告を表示させるオブジェクトを生成
                    GameObject objUnityAds = Instantiate(_pfUnityAds);
                    // This is the only assignment of _clsAds, used later by update_Result and the
                    // ad states.
                    _clsAds = objUnityAds.GetComponent<Ad_UnityAds>();
                }
            }
        }
        else
        {
            //広告を表示させない時、広告が流れない様に計算させる
            probabilityAd = 0.0f;
        }

        // Stops the stage music for the result screen.
        _clsAudioBGM.play(GM_AudioBGM.KIND.NO_BGM);

        //結果表示画面の初期設定
        bool isUnityAds = _clsResultWindow.init(_clsPlayer.scorePoint, oldScore, _clsPlayer.scoreKill, _clsPlayer.scoreMoney, MONEY_DOLL_RATIO, probabilityAd);

        // The count resets to 0 when the result window's init returns true; otherwise it grows
        // only when ads were allowed for this result, so a return to title through the pause menu
        // leaves it unchanged.
        if (isUnityAds)
        {
            //広告を見た後の結果表示画面だったなら0回に
            CMN_SaveData.setData(CMN_SaveData.SAVE_ID.AD_COUNT, 0);
        }
        else if (flgAd)
        {
            //広告が表示される可能性がある時、1回増に
            CMN_SaveData.setData(CMN_SaveData.SAVE_ID.AD_COUNT, adCount + 1);
        }
    }

    /// <summary>
    /// 結果データを保存するメソッド
    /// </summary>
    /// <param name="flgClear">ステージクリアしたか否か</param>
    /// <returns>過去のスコア</returns>
    public int saveData(bool flgClear)
    {
        //獲得金額を保存（保存額はフラグ値によって異なる）
        int money = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.MONEY);

        // Earned money is multiplied by MONEY_DOLL_RATIO when ITEM_DOLL is 1; any other value
        // keeps it at 1×.
        int ratio = 1;
        int flgDoll = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.ITEM_DOLL);
        if (flgDoll == 1)
        {
            ratio = MONEY_DOLL_RATIO;
        }

        // E.g. 500 earned with the doll flag set adds 500 × 4 = 2000 to the stored total.
        money += _clsPlayer.scoreMoney * ratio;

        // Clamps the total, so a stored 99,999,000 plus 2000 saves 99,999,999.
        if (money > MONEY_MAX)
        {
            money = MONEY_MAX;
        }

        CMN_SaveData.setData(CMN_SaveData.SAVE_ID.MONEY, money);



        //ハイスコアを保存
        CMN_SaveData.SAVE_ID saveScore, saveKill;

        // Picks the per-stage score and kill keys; a stage with no case, such as the tutorial,
        // returns 0 after money has already been saved, and then no high score or analytics event
        // is written.
        switch (_clsGlobal.selectStage)
        {
            case GM_Global.STAGE.ST01:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST01;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST01;
                break;

            case GM_Global.STAGE.ST02:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST02;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST02;
                break;

            case GM_Global.STAGE.ST03:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST03;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST03;
                break;

            case GM_Global.STAGE.ST04:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST04;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST04;
                break;

            case GM_Global.STAGE.ST05:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST05;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST05;
                break;

            case GM_Global.STAGE.ST06:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST06;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST06;
                break;

            case GM_Global.STAGE.ST07:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST07;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST07;
                break;

            case GM_Global.STAGE.ST08:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST08;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST08;
                break;

            case GM_Global.STAGE.ST09:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST09;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST09;
                break;

            case GM_Global.STAGE.ST11:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST11;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST11;
                break;

            case GM_Global.STAGE.ST12:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST12;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST12;
                break;

            case GM_Global.STAGE.ST13:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST13;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST13;
                break;

            case GM_Global.STAGE.ST14:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST14;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST14;
                break;

            case GM_Global.STAGE.ST15:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST15;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST15;
                break;

            case GM_Global.STAGE.ST16:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST16;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST16;
                break;

            case GM_Global.STAGE.ST17:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST17;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST17;
                break;

            case GM_Global.STAGE.ST18:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST18;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST18;
                break;

            case GM_Global.STAGE.ST19:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ST19;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ST19;
                break;

            case GM_Global.STAGE.ENDLESS01:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ENDLESS01;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ENDLESS01;
                break;

            case GM_Global.STAGE.ENDLESS02:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ENDLESS02;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ENDLESS02;
                break;

            case GM_Global.STAGE.ENDLESS03:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ENDLESS03;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ENDLESS03;
                break;

            case GM_Global.STAGE.ENDLESS04:
                saveScore = CMN_SaveData.SAVE_ID.SCORE_ENDLESS04;
                saveKill = CMN_SaveData.SAVE_ID.KILL_ENDLESS04;
                break;

            default:
                return 0;
        }


        //ハイスコア更新確認
        int oldScore = CMN_SaveData.getData(saveScore);

        // Score and kill bests are kept separately, so a run can raise one without the other; an
        // equal value does not overwrite.
        int newScore = _clsPlayer.scorePoint;
        if (newScore > oldScore)
        {
            CMN_SaveData.setData(saveScore, newScore);
        }

        int oldKill = CMN_SaveData.getData(saveKill);

        int newKill = _clsPlayer.scoreKill;
        if (newKill > oldKill)
        {
            CMN_SaveData.setData(saveKill, newKill);
        }


        //解析イベント
        string areaName = getStageName(_clsGlobal.selectStage);
        string eventName = "Play Result";
        Dictionary<string, object> eventDictionary = new Dictionary<string, object>();
        eventDictionary.Add("StageName", areaName);
        eventDictionary.Add("StageClear", flgClear);
        eventDictionary.Add("Score", newScore);
        eventDictionary.Add("Kill", newKill);
        eventDictionary.Add("MoneyGet", _clsPlayer.scoreMoney);
        // MoneyResult reports the multiplied amount added to savings, while MoneyGet is the raw
        // earned amount.
        eventDictionary.Add("MoneyResult", _clsPlayer.scoreMoney * ratio);

        Analytics.CustomEvent(eventName, eventDictionary);


        // Returns the best score from before this run, even if it was just replaced.
        return oldScore;
    }

    //今回プレイしたステージのステージ名を解析用に文字列で取得するメソッド
    private string getStageName(GM_Global.STAGE stageID)
    {
        // Maps stage values to analytics names; a value with no case yields an empty string.
        switch (_clsGlobal.selectStage)
        {
            case GM_Global.STAGE.ST01:
                return "NormalQuest01";

            case GM_Global.STAGE.ST02:
                return "NormalQuest02";

            case GM_Global.STAGE.ST03:
                return "NormalQuest03";

            case GM_Global.STAGE.ST04:
                return "NormalQuest04";

            case GM_Global.STAGE.ST05:
                return "NormalQuest05";

            case GM_Global.STAGE.ST06:
                return "NormalQuest06";

            case GM_Global.STAGE.ST07:
                return "NormalQuest07";

            case GM_Global.STAGE.ST08:
                return "NormalQuest08";

            case GM_Global.STAGE.ST09:
                return "NormalQuest09";

            case GM_Global.STAGE.ST11:
                return "ExtraQuest01";

            case GM_Global.STAGE.ST12:
                return "ExtraQuest02";

            case GM_Global.STAGE.ST13:
                return "ExtraQuest03";

            case GM_Global.STAGE.ST14:
                return "ExtraQuest04";

            case GM_Global.STAGE.ST15:
                return "ExtraQuest05";

            case GM_Global.STAGE.ST16:
                return "ExtraQuest06";

            case GM_Global.STAGE.ST17:
                return "ExtraQuest07";

            case GM_Global.STAGE.ST18:
                return "ExtraQuest08";

            case GM_Global.STAGE.ST19:
                return "ExtraQuest09";

            case GM_Global.STAGE.ENDLESS01:
                return "InfinityNormal";

            case GM_Global.STAGE.ENDLESS02:
                return "InfinityHard";

            case GM_Global.STAGE.ENDLESS03:
                return "InfinityHeaven";

            case GM_Global.STAGE.ENDLESS04:
                return "InfinityHell";
        }

        return "";
    }

    /// <summary>
    /// ゲーム終了時の処理を実施するメソッド
    /// </summary>
    public void endGame()
    {
        // Destroying the persistent global object removes the stage selection, so loading a game
        // scene again without a new one sends Start to the title loader.
        _clsGlobal.destroy();
        SceneManager.LoadScene("Menu_Load");
    }

    /// <summary>
    /// ステージクリア後に広告を表示させる時、ロード画面に遷移するメソッド
    /// </summary>
    public void loadAdGame()
    {
        // Destroys the global object just like endGame, but loads a different loading scene after
        // a finished ad.
        _clsGlobal.destroy();
        SceneManager.LoadScene("SBG_Load");
    }
}
