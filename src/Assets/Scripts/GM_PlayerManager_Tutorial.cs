/*
 * Runs the player in the tutorial. init resets all combat state, spawns the knight as the main
 * character and the auto-attacking witch as the sub character with every level at zero, and places
 * the player. After init, the tutorial manager calls update each frame with its current tutorial
 * step. update dispatches on the player state, then shifts a position history buffer that the sub
 * character trails, and refreshes the gauges. Touch input drives dragging, tap combos, charge
 * attacks, the SP button and character swapping, and charge and swap are enabled only in
 * particular tutorial steps.
 */
using UnityEngine;

public class GM_PlayerManager_Tutorial : GM_PlayerManager
{
	/// <summary>
	/// True while a character swap is running; it is set when the swap button is pressed, and while
	/// it is set control_Touch skips sub-character and attack handling.
	/// </summary>
	public bool flgCharaChange { get { return _flgCharaChange; } }



	/// <summary>
	/// Must run before update, because it builds _posBefore and the two character references that
	/// update reads.
	/// </summary>
	public override void init()
	{
		// 時間
		_time = Time.time;

		// 状態
		_state = STATE.START;			// 状態
		_speed = SPEED_Y_NORMAL;		// プレイヤーの移動スピード


		// [体力]・[Special]ゲージ
		_hp = HP_SP_MAX;
		_sp = 0;

		// スコア・マネー
		_scoreMoney = 0;

		// 攻撃
		_flgAttack = false;				// 攻撃状態フラグ
		_attackStep = 0;				// 攻撃段階
		_attackInterval = 0.0f;			// 攻撃インターバル
		_attackTime = 0.0f;				// 攻撃時間

		_attackIntervalPlus = 0.0f;		// 継続攻撃インターバル(魔法使い用)
		_attackTimePlus = 0.0f;			// 継続攻撃時間(魔法使い用)

		// 溜め攻撃
		_stateCharge = CHARGE_STATE.NONE;
		_timeCharge = 0.0f;

		// サブキャラ攻撃
		_subAttackInterval = 0.0f;
		_subAttackTime = 0.0f;

		// SP攻撃
		_flgAttackSP = false;					// SP攻撃状態フラグ

		// キャラチェンジ
		_flgCharaChange = false;				// キャラチェンジ状態フラグ
		_charaChangeStartTime = 0.0f;			// キャラチェンジ開始時間
		_charaChangeTime = 0.0f;				// キャラチェンジ時間


		// ダメージ時演出
		_flgDamageAnime = false;


		// 溜め攻撃エフェクトオブジェクト
		_objChargeAura.SetActive(false);


		// ボタンのオフ
		_btnAttackSP.setButtonOff();
		// Both buttons start off and greyed with BTN_ENABLE_COLOR; the swap tutorial steps and
		// addSP_Max later set them to white.
		_btnAttackSP.setColor(BTN_ENABLE_COLOR, BTN_ENABLE_COLOR, BTN_ENABLE_COLOR);
		_btnCharaChange.setButtonOff();
		_btnCharaChange.setColor(BTN_ENABLE_COLOR, BTN_ENABLE_COLOR, BTN_ENABLE_COLOR);


		// ゲージ表示の更新
		updateGauge();



		// メインキャラのプレハブを生成
		GameObject objCharaMain = Instantiate(_pfCharaKnight);
		// Parenting with a zero local position places the main character exactly at the player's
		// origin, so moving this transform moves it too.
		objCharaMain.transform.parent = this.transform;
		objCharaMain.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		_charaMain = objCharaMain.GetComponent<GM_PlayerChara>();

		const int LEVEL_DEFENSE			= 0;
		const int LEVEL_OFFENSE	= 0;
		const int LEVEL_ATTACK_SPEED		= 0;
		const int LEVEL_ATTACK_AREA	= 0;
		const int LEVEL_ATTACK_KNOCKBACK	= 0;
		const int LEVEL_COMBO	= 0;
		const bool AUTO_ATTACK	= false;

		// Every level is fixed at zero, and the knight has auto-attack off.
		_charaMain.init(LEVEL_DEFENSE, LEVEL_OFFENSE, LEVEL_ATTACK_SPEED, LEVEL_ATTACK_AREA, LEVEL_ATTACK_KNOCKBACK, LEVEL_COMBO, AUTO_ATTACK);



		// サブキャラのプレハブを生成
		GameObject objCharaSub = Instantiate(_pfCharaWitch);
		objCharaSub.transform.parent = this.transform;
		// The sub character is offset by POS_SUB_CHARA_Y on both Y and Z, the same offset
		// control_Touch applies to the trailed position.
		objCharaSub.transform.localPosition = new Vector3(0.0f, POS_SUB_CHARA_Y, POS_SUB_CHARA_Y);
		_charaSub = objCharaSub.GetComponent<GM_PlayerChara>();

		const int LEVEL_DEFENSE_SUB			= 0;
		const int LEVEL_OFFENSE_SUB	= 0;
		const int LEVEL_ATTACK_SPEED_SUB		= 0;
		const int LEVEL_ATTACK_AREA_SUB	= 0;
		const int LEVEL_ATTACK_KNOCKBACK_SUB	= 0;
		const int LEVEL_COMBO_SUB	= 0;
		// Only the sub character gets auto-attack, and control_Touch paces its attacks with the
		// interval returned by attackSub.
		const bool AUTO_ATTACK_SUB	= true;

		_charaSub.init(LEVEL_DEFENSE_SUB, LEVEL_OFFENSE_SUB, LEVEL_ATTACK_SPEED_SUB, LEVEL_ATTACK_AREA_SUB, LEVEL_ATTACK_KNOCKBACK_SUB, LEVEL_COMBO_SUB, AUTO_ATTACK_SUB);



		// キャラ磁石
		const int LEVEL_MAGNET = 0;		// キャラの磁石レベル
		_clsMagnet.init(LEVEL_MAGNET);



		// 位置
		const float POSITION_X = 0.0f;		// 初期位置リセット時のX座標
		const float POSITION_Y = -8.425f;		// 初期位置リセット時のY座標

		// Z is derived from Y minus ANCHOR_POINT_Y, the same calculation used when dragging, so
		// depth stays tied to vertical position.
		float posZ = GM_Enemy.getPositionZ(POSITION_Y - ANCHOR_POINT_Y);

		setPosition(POSITION_X, POSITION_Y, posZ);



		// キャラ追従用バッファを初期化
		int follow = 0;		// 0～2の間
		// follow is fixed at index 0, giving LEVELUP_FOLLOW[0] slots; the buffer needs at least
		// one slot because update writes index _framePosBefore-1.
		_framePosBefore = LEVELUP_FOLLOW[follow];
		_posBefore = new Vector3[_framePosBefore];

		for(int k=0; k<_framePosBefore; k++)
		{
			// Every slot starts at the spawn position, so the sub character does not trail from
			// the origin in the first frames.
			_posBefore[k] = this.transform.position;
		}



		// キャラチェンジ速度
		int levelChangeSpeed = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.LEVEL_CHANGE_SPEED);
		// The saved level is used directly as an index, so it must be within LEVELUP_CHANGE_SPEED.
		_charaChangeSpeed = LEVELUP_CHANGE_SPEED[levelChangeSpeed];
	}



	/// <summary>
	/// State handling runs first, then the buffer shifts toward index 0 and the current position
	/// fills the last slot. control_Touch reads slot 0 before the shift, so with 5 slots the sub
	/// follows the position from 5 updates earlier.
	/// </summary>
	public void update(float move, GM_GameManager_Tutorial.STATE stateTutorial)		// 毎フレーム呼び出す(自前Update)
	{
		switch(_state){
			case STATE.START:	update_Start();					break;		// 出現開始
			case STATE.PLAY:	update_Play(stateTutorial);		break;		// プレイ中
			case STATE.DAMAGE:	update_Damage(stateTutorial);	break;		// ダメージ中
		}



		// キャラ追従
		for(int k=0; k<_framePosBefore-1; k++)
		{
			_posBefore[k] = _posBefore[k+1];
		}
		_posBefore[_framePosBefore-1] = this.transform.position;



		// ゲージ表示の更新
		updateGauge();
	}



	// プレイ中状態の更新
	private void update_Play(GM_GameManager_Tutorial.STATE stateTutorial)
	{
		// タッチ操作
		control_Touch(stateTutorial);



		// The base changeChara runs the swap while the flag is set; control_Touch has already
		// returned early in that case.
		if(_flgCharaChange)		{ changeChara(); }			// キャラチェンジ



		// パワーアップの終了
		if(_flgPowerUp)
		{
			// Expiry is checked only in the play and damage states, and it ends the power-up for
			// both characters together.
			if(Time.time - _powerupStartTime > POWERUP_TIME)
			{
				_flgPowerUp = false;
				_charaMain.powerUp_End();
				_charaSub.powerUp_End();
			}
		}
	}



	// ダメージ中状態の更新
	private void update_Damage(GM_GameManager_Tutorial.STATE stateTutorial)
	{
		// Damage reuses the full play handling, so the player can still move and attack while
		// blinking.
		update_Play(stateTutorial);



		// 演出
		if(_flgDamageAnime)
		{
			_charaMain.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_charaSub.GetComponent<SpriteRenderer>().color  = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			_charaMain.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.1f);
			_charaSub.GetComponent<SpriteRenderer>().color  = new Color(1.0f, 1.0f, 1.0f, 0.1f);
		}
		// Flipping the flag on every update makes both characters alternate between opaque and 0.1
		// alpha each frame.
		_flgDamageAnime = !_flgDamageAnime;



		// 時間で終了
		if(Time.time - _time >= DAMAGE_TIME)
		{
			// Both colours are reset to opaque on exit, so the blink never leaves a character
			// faded.
			_state = STATE.PLAY;
			_charaMain.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_charaSub.GetComponent<SpriteRenderer>().color  = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}



	// タッチ操作
	private void control_Touch(GM_GameManager_Tutorial.STATE stateTutorial)
	{
		// キャラチェンジボタン
		if(stateTutorial == GM_GameManager_Tutorial.STATE.CHARA_CHANGE || stateTutorial == GM_GameManager_Tutorial.STATE.SP_ATTACK)
		{
			// Swap is offered only in the CHARA_CHANGE and SP_ATTACK steps; in every other step
			// the button is held off and greyed.
			_btnCharaChange.setColor(1.0f, 1.0f, 1.0f);

			CMN_Touch.TOUCH_STATE touchBtnCharaChange = _btnCharaChange.checkTouch_Multi();

			if(touchBtnCharaChange == CMN_Touch.TOUCH_STATE.BEGAN)
			{
				_flgCharaChange = true;
				_charaChangeStartTime = Time.time;
				_charaChangeTime = _charaChangeStartTime;

				// メインキャラとサブキャラを交換
				GM_PlayerChara temp = _charaMain;
				// The references swap immediately, so from this frame _charaMain, the former sub
				// character, supplies the attacks and the combo limit.
				_charaMain = _charaSub;
				_charaSub = temp;


				// 溜め状態の解除
				if(_stateCharge != CHARGE_STATE.NONE)
				{
					// An active charge drops back to START rather than NONE and its effects are
					// hidden, so charging can resume after the swap if the finger stays down.
					_stateCharge = CHARGE_STATE.START;
					_objChargeEF.GetComponent<Animator>().SetBool("flgCharge", false);
					_objChargeAura.SetActive(false);
				}


				// ボタンのオン
				_btnCharaChange.setButtonOn();


				// SE再生
				GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_CHARA_CHANGE);
			}
			else if(touchBtnCharaChange == CMN_Touch.TOUCH_STATE.END)
			{
				_btnCharaChange.setButtonOff();
			}
		}
		else
		{
			_btnCharaChange.setButtonOff();
			_btnCharaChange.setColor(BTN_ENABLE_COLOR, BTN_ENABLE_COLOR, BTN_ENABLE_COLOR);
		}



		// 操作エリアのタッチ取得
		CMN_Touch.TOUCH_STATE touchControl = _touchControl.checkTouch_Multi();

		switch(touchControl)
		{
			// タッチしたら
			case CMN_Touch.TOUCH_STATE.BEGAN:
				// Stores the drag origin and the touch time, which is used both for the drag delay
				// and for the charge start delay.
				_posTouchBefore = _touchControl.getTouchPositionUI();
				_timeBtn = Time.time;



				// チュートリアルの溜め攻撃ステートの時に処理
				if(stateTutorial == GM_GameManager_Tutorial.STATE.KNIGHT_CHARGE_ATTACK
				|| stateTutorial == GM_GameManager_Tutorial.STATE.WITCH_CHARGE_ATTACK
				|| stateTutorial == GM_GameManager_Tutorial.STATE.CHARA_CHANGE
				|| stateTutorial == GM_GameManager_Tutorial.STATE.SP_ATTACK)
				{
					// Charge is armed only in the four steps that teach it; in other steps a touch
					// can only move the player or add a combo step.
					if(_stateCharge == CHARGE_STATE.NONE)
					{
						_stateCharge = CHARGE_STATE.START;
					}
				}
				break;



			// タッチ終了
			case CMN_Touch.TOUCH_STATE.END:
				// 溜めが終了している場合
				if(_stateCharge == CHARGE_STATE.MAX)
				{
					// 溜め状態の解除
					_stateCharge = CHARGE_STATE.NONE;

					// 溜め攻撃エフェクトオブジェクトのオフ
					_objChargeAura.GetComponent<Animator>().SetBool("flgChargeMax",false);
					// A release at full charge fires the charge attack, and the interval it
					// returns becomes the wait before the next normal attack.
					_objChargeAura.SetActive(false);

					// 溜め攻撃処理
					_attackInterval = _charaMain.attackCharge();
					_attackTime = Time.time;
				}
				// それ以外の場合
				else
				{
					// A tap queues one combo step, up to attackCombo; it is ignored while a step
					// is still pending, and a character with attackCombo 0 never queues one. The
					// first step zeroes the interval so it fires later in this same call.
					if(!_flgAttack && _attackStep < _charaMain.attackCombo)
					{
						if(_attackStep == 0)
						{
							_attackInterval = 0.0f;
							_attackTime = Time.time;
						}
						_flgAttack = true;
						_attackStep ++;
					}



					// 溜めの途中で指を離した時
					if(_stateCharge != CHARGE_STATE.NONE)
					{
						// 溜め状態の解除
						_stateCharge = CHARGE_STATE.NONE;

						// 溜め攻撃エフェクトオブジェクトのオフ
						_objChargeEF.GetComponent<Animator>().SetBool("flgCharge", false);
						// A release before full charge only cancels the charge and hides its
						// effects.
						_objChargeAura.SetActive(false);
					}
				}
				break;



			// タッチしたまま移動
			case CMN_Touch.TOUCH_STATE.MOVE:
				// 一定時間経ったら移動可能状態にする
				if(Time.time - _timeBtn > BTN_MOVE_INTERVAL)
				{
					// The player moves by the finger's change since the last frame, added straight
					// to its world position.
					Vector2 posTouchNow = _touchControl.getTouchPositionUI();
					Vector2 posMove = posTouchNow - _posTouchBefore;
					_posTouchBefore = posTouchNow;


					float posMoveX = this.transform.position.x;
					float posMoveY = this.transform.position.y;


					posMoveX += posMove.x;
					posMoveY += posMove.y;



					// X is clamped to ±MOVE_AREA_X, and Y is clamped between MOVE_AREA_Y2 below
					// and MOVE_AREA_Y1 above.
					if(posMoveX < -MOVE_AREA_X)		{ posMoveX = -MOVE_AREA_X; }
					else if (posMoveX > MOVE_AREA_X)	{ posMoveX = +MOVE_AREA_X; }

					if(posMoveY < MOVE_AREA_Y2)			{ posMoveY = MOVE_AREA_Y2; }
					else if (posMoveY > MOVE_AREA_Y1)	{ posMoveY = MOVE_AREA_Y1; }



					// Z is recomputed from the clamped Y, so depth follows the final vertical
					// position.
					float posMoveZ = GM_Enemy.getPositionZ(posMoveY - ANCHOR_POINT_Y);



					setPosition(posMoveX, posMoveY, posMoveZ);

				}
				// それまでは今の座標を保持し続ける
				else
				{
					// Until BTN_MOVE_INTERVAL passes, the origin is refreshed every frame, so
					// finger motion during the delay is dropped rather than applied later in one
					// jump.
					_posTouchBefore = _touchControl.getTouchPositionUI();
				}
				break;
		}



		// During a swap, everything below is skipped: the sub character does not follow, SP and
		// attacks are not processed, and the charge does not progress.
		if(_flgCharaChange)	{ return; }		// キャラチェンジ実行中なら以下の操作をしない



		// サブキャラ
		_charaSub.setPosition(
			_posBefore[0].x,
			_posBefore[0].y + POS_SUB_CHARA_Y,
			_posBefore[0].z + POS_SUB_CHARA_Y
		);
		// 攻撃
		if(Time.time - _subAttackTime >= _subAttackInterval)
		{
			// The sub character attacks whenever its last returned interval has elapsed, whether
			// or not the screen is touched.
			_subAttackTime = Time.time;
			_subAttackInterval = _charaSub.attackSub();
		}



		// SP攻撃ボタン
		if(!_flgAttackSP && _sp >= HP_SP_MAX)
		{
			// The SP button is polled only when the gauge is full and no SP attack has started.
			CMN_Touch.TOUCH_STATE touchBtnAttackSP = _btnAttackSP.checkTouch_Multi();

			if(touchBtnAttackSP == CMN_Touch.TOUCH_STATE.BEGAN)
			{
				_flgAttackSP = true;
				_btnAttackSP.setButtonOn();

				_charaMain.attackSP();
			}
		}



		// 攻撃コンボ状態
		if(_attackStep > 0)
		{
			// Once the interval has passed, a pending tap fires step _attackStep and stores the
			// wait it returns. With no pending tap, the combo resets to step 0 after
			// comboCancelTime has also elapsed.
			if(Time.time - _attackTime >= _attackInterval)
			{
				if(_flgAttack)
				{
					_flgAttack = false;
					_attackTime = Time.time;
					_attackInterval = _charaMain.attackNormal(_attackStep, this.transform.position);
				}
				else
				{
					if(Time.time - _attackTime >= _charaMain.comboCancelTime)		// コンボキャンセル時間を超えてもタッチが続いた場合
					{
						_attackStep = 0;
						_attackTime = Time.time;
					}
				}
			}
		}
		// 魔法使い等の継続攻撃
		else if(_charaMain.attackCombo == 0)
		{
			// 通常攻撃
			if(_stateCharge == CHARGE_STATE.NONE)
			{
				// A character with attackCombo 0 attacks continuously without taps, except while
				// charging, and runs attackNormalPlus on its own separate interval.
				if(Time.time - _attackTime >= _attackInterval)
				{
					_attackTime = Time.time;
					_attackInterval = _charaMain.attackNormal(_attackStep, this.transform.position);
				}
			}



			// 攻撃のインターバルが終わるごとに
			if(Time.time - _attackTimePlus >= _attackIntervalPlus)
			{
				// 時間更新
				_attackTimePlus = Time.time;



				// 継続攻撃
				_attackIntervalPlus = _charaMain.attackNormalPlus(_attackStep, this.transform.position);
			}
		}



		// 溜め攻撃ステートの更新
		if(_stateCharge == CHARGE_STATE.START)
		{
			// Charging begins only after CHARGE_START_TIME has passed since the touch began and
			// only when no combo step is pending; the aura starts fully transparent.
			if(_attackStep == 0 && Time.time - _timeBtn >= CHARGE_START_TIME)
			{
				_stateCharge = CHARGE_STATE.CHARGE;
				_timeCharge = 0.0f;

				// 溜め攻撃エフェクトオブジェクトのオン
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge", true);
				_objChargeAura.SetActive(true);
				_objChargeAura.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
		}
		else if(_stateCharge == CHARGE_STATE.CHARGE)
		{
			if(_timeCharge < CHARGE_TIME)
			{
				_timeCharge += Time.deltaTime;

				// エフェクトのアルファ値
				float alpha = (_timeCharge / CHARGE_TIME) * 0.6f;
				// The aura alpha ramps linearly to 0.6 over CHARGE_TIME; for example, half of
				// CHARGE_TIME gives 0.3.
				_objChargeAura.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
			}
			else
			{
				// MAX is set on the first update after _timeCharge reaches CHARGE_TIME; the END
				// case then fires the charge attack on release.
				_stateCharge = CHARGE_STATE.MAX;

				// 溜め攻撃エフェクトオブジェクトのMAX状態
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge", false);
				_objChargeAura.GetComponent<Animator>().SetBool("flgChargeMax", true);
				GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_ATTACK_CHARGE_MAX);
			}
		}
	}



	// ダメージ状態に変更
	protected override void setDamage(int damage, float defense)
	{
		// Hits outside PLAY are ignored, so nothing happens during the entrance or while the
		// characters are already blinking.
		if(_state != STATE.PLAY)	{ return; }



		// 状態をダメージ中に変更
		_state = STATE.DAMAGE;
		// This start time is compared with DAMAGE_TIME in update_Damage to end the blink.
		_time = Time.time;



		// フラッシュ起動
		_objDamageFlash.GetComponent<Animator>().SetTrigger("trgPlay");

		// カメラを揺らす
		GameObject.Find("objCameraControl").GetComponent<GM_CameraControl>().shake(DAMAGE_SHAKE_POWER, DAMAGE_SHAKE_TIME);

		// SE再生
		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_DAMAGE);
	}



	// SPゲージを規定値まで加算
	public void addSP_Max()
	{
		// From an empty or partly filled gauge this leaves _sp at exactly HP_SP_MAX, with the SP
		// button off but white.
		_sp += HP_SP_MAX;
		if(_sp >= HP_SP_MAX)
		{
			_sp = HP_SP_MAX;

			// ボタンのオフ
			_btnAttackSP.setButtonOff();
			_btnAttackSP.setColor(1.0f, 1.0f, 1.0f);
		}
	}
}
