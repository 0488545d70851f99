/*
 * Runs a pair of player characters: a main character moved by touch drags and a sub character that
 * trails it through a short history of past positions. After init() builds both characters from
 * prefabs and save data, the caller must call update(move) each frame; it dispatches on a START,
 * PLAY, DAMAGE, DEAD state machine and then pushes the current position into the history. During
 * play, control_Touch reads the swap button, the drag area and the SP button, then times combo,
 * auto, sub and charged attacks from Time.time stamps. Collision callbacks feed damage, money,
 * power-ups and score into the same state, and HP and SP are shown by scaling two gauge objects.
 */
using UnityEngine;

public class GM_PlayerManager : CMN_ObjectBase 
{
	/// <summary>
	/// Drag bounds: X is clamped to ±2.9, Y to between -2.8 (Y2, bottom) and 2.3 (Y1, top). Y2 is
	/// also where the entry slide stops.
	/// </summary>
	protected const float MOVE_AREA_X = 2.9f;
	protected const float MOVE_AREA_Y1 = 2.3f;
	protected const float MOVE_AREA_Y2 = -2.8f;

	/// <summary>
	/// Deceleration of the entry slide. The slide starts at Y2 - 0.5*5*1.5² = -2.8 - 5.625 = -8.425
	/// and reaches Y2 after 1.5 s.
	/// </summary>
	protected const float START_ACCEL = 5f;

	protected const float START_MOVE_TIME = 1.5f;

	/// <summary>
	/// HP and SP share the range 0..1000, and each gauge scales by value/1000.
	/// </summary>
	protected const int HP_SP_MAX = 1000;

	/// <summary>
	/// At these rates, SP fills after 1000 enemy hits or 200 enemy kills.
	/// </summary>
	protected const int SP_ENEMY_DAMAGE = 1;
	protected const int SP_ENEMY_DEAD = 5;

	protected const int SPEED_Y_NORMAL = 1;

	/// <summary>
	/// Subtracted from Y before GM_Enemy.getPositionZ, so Z is derived from a point 0.48 below the
	/// transform.
	/// </summary>
	protected const float ANCHOR_POINT_Y = 0.48f;

	/// <summary>
	/// The sub character's offset from the main position, applied to both Y and Z.
	/// </summary>
	protected const float POS_SUB_CHARA_Y = -0.6f;

	/// <summary>
	/// A held touch enters CHARGE after 0.3 s and reaches MAX 2.2 s later, 2.5 s after touch-down
	/// in all.
	/// </summary>
	protected const float CHARGE_START_TIME = 0.3f;
	protected const float CHARGE_TIME = 2.2f;

	/// <summary>
	/// For the first 0.1 s after touch-down a drag only moves the baseline, not the player.
	/// </summary>
	protected const float BTN_MOVE_INTERVAL = 0.1f;

	/// <summary>
	/// Length of the blinking DAMAGE state. setDamage ignores hits outside PLAY, so this is also
	/// the invulnerability window.
	/// </summary>
	protected const float DAMAGE_TIME = 3f;

	protected const float DAMAGE_SHAKE_POWER = 0.5f;

	protected const int DAMAGE_SHAKE_TIME = 10;

	protected const float POWERUP_TIME = 20f;

	/// <summary>
	/// Grey tint for the SP button while SP is not full.
	/// </summary>
	protected const float BTN_ENABLE_COLOR = 0.3f;

	/// <summary>
	/// History length in frames, indexed by the saved follow level, so the saved level must lie in
	/// 0..9. Level 0 gives 11 frames of lag and level 9 gives 2.
	/// </summary>
	protected readonly int[] LEVELUP_FOLLOW = new int[]{ 11,10,9,8,7,6,5,4,3,2 };
	/// <summary>
	/// Duration in seconds of the swap animation, indexed the same way: level 0 gives 0.4 s and
	/// level 9 gives 0.13 s.
	/// </summary>
	protected readonly float[] LEVELUP_CHANGE_SPEED = new float[]{ 0.4f,0.37f,0.34f,0.31f,0.28f,0.25f,0.22f,0.19f,0.16f,0.13f };

	protected const int SCORE_POINT_MAX = 99999999;
	protected const int SCORE_KILL_MAX = 99999;
	protected const int MONEY_MAX = 99999999;

	public enum STATE
	{
		START = 0,
		PLAY,
		DAMAGE,
		DEAD
	};

	/// <summary>
	/// NONE goes to START on touch-down, to CHARGE after CHARGE_START_TIME, and to MAX after
	/// CHARGE_TIME. Releasing at MAX fires the charged attack, and releasing earlier cancels.
	/// </summary>
	protected enum CHARGE_STATE
	{
		NONE = 0,
		START,
		CHARGE,
		MAX
	};

	public CMN_Touch _touchControl;
	public CMN_Button _btnCharaChange;
	public CMN_Button _btnAttackSP;
	public GameObject _objChargeAura;
	public GameObject _objChargeEF;

	public GameObject _pfCharaKnight;
	public GameObject _pfCharaWitch;

	public GameObject _objDamageFlash;

	public GameObject _objGaugeHP;
	public GameObject _objGaugeSP;

	public GM_PlayerMagnet _clsMagnet;

	/// <summary>
	/// Shared timestamp: the entry start while in START, and the moment of the last hit while in
	/// DAMAGE.
	/// </summary>
	protected float _time;

	protected STATE _state;

	protected int _speed;

	protected int _hp;
	protected int _sp;

	protected int _scorePoint;
	protected int _scoreKill;
	protected int _scoreMoney;

	protected GM_PlayerChara _charaMain;
	protected GM_PlayerChara _charaSub;

	/// <summary>
	/// FIFO of past transform positions with the oldest at index 0. The sub character is placed at
	/// index 0.
	/// </summary>
	protected Vector3[] _posBefore;
	protected int _framePosBefore;

	protected Vector2 _posTouchBefore;

	/// <summary>
	/// Touch-down time, read by both the drag delay and the charge start.
	/// </summary>
	protected float _timeBtn;

	/// <summary>
	/// In manual mode, a tap that has been queued but not yet fired.
	/// </summary>
	protected bool _flgAttack;

	/// <summary>
	/// Current combo step. 0 means no combo is in progress.
	/// </summary>
	protected int _attackStep;
	protected float _attackInterval;
	protected float _attackTime;
	/// <summary>
	/// Separate timer for attackNormalPlus, used only in auto mode.
	/// </summary>
	protected float _attackIntervalPlus;
	protected float _attackTimePlus;

	protected CHARGE_STATE _stateCharge;
	protected float _timeCharge;

	protected float _subAttackInterval;
	protected float _subAttackTime;

	protected bool _flgAttackSP;

	protected bool _flgCharaChange;
	protected float _charaChangeStartTime;
	/// <summary>
	/// Time of the previous swap animation frame, needed by changeChara to compute each frame's
	/// share of the remaining distance.
	/// </summary>
	protected float _charaChangeTime;
	protected float _charaChangeSpeed;

	protected bool _flgPowerUp;
	protected float _powerupStartTime;

	/// <summary>
	/// Flips every DAMAGE frame so the sprites alternate between opaque and 10% alpha.
	/// </summary>
	protected bool _flgDamageAnime;

	public STATE state
	{
		get {return _state;}
	}

	public int scorePoint
	{
		get {return _scorePoint;}
	}

	public int scoreKill
	{
		get { return _scoreKill; }
	}

	public int scoreMoney
	{
		get {return _scoreMoney;}
	}

	/// <summary>
	/// Must run before update(). Each call instantiates two new character objects under this
	/// transform. An auto-attack option value of 1 turns on auto mode for both characters.
	/// </summary>
	public virtual void init()
	{
		_time = Time.time;

		_state = STATE.START;

		_speed = SPEED_Y_NORMAL;

		_hp = HP_SP_MAX;
		_sp = 0;

		_scorePoint = 0;
		_scoreKill = 0;
		_scoreMoney = 0;

		_flgAttack = false;

		_attackStep = 0;
		_attackInterval = 0f;
		_attackTime = 0f;
		_attackIntervalPlus = 0f;
		_attackTimePlus = 0f;

		_stateCharge = CHARGE_STATE.NONE;

		_timeCharge = 0f;

		_subAttackInterval = 0f;
		_subAttackTime = 0f;

		_flgAttackSP = false;

		_flgCharaChange = false;
		_charaChangeStartTime = 0f;
		_charaChangeTime = 0f;

		_flgDamageAnime = false;

		_objChargeAura.SetActive(false);

		_btnAttackSP.setButtonOff();
		_btnAttackSP.setColor(BTN_ENABLE_COLOR,BTN_ENABLE_COLOR,BTN_ENABLE_COLOR);
		updateGauge();

		bool isAutoAttack = false;
		if(CMN_SaveData.getData(CMN_SaveData.SAVE_ID.OPTION_AUTO_ATTACK) == 1)
		{
			isAutoAttack = true;
		}

		GameObject _objChara;
		//--------------------------------------
		// メインキャラ初期化
		//--------------------------------------
		_objChara = Instantiate(_pfCharaKnight);
		// The main character sits at local origin, so it moves with this transform.
		_objChara.transform.parent = this.transform;
		_objChara.transform.localPosition = new Vector3(0f,0f,0f);
		_charaMain = _objChara.GetComponent<GM_PlayerChara>();
		int levelDefense = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_DEFENSE);
		int levelOffense = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_OFFENSE);
		int levelAttackSpeed = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_SPEED);
		int levelAttackArea = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_AREA);
		int levelAttackKnockback = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_ATTACK_KNOCKBACK);
		int levelCombo = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.KNIGHT_LEVEL_COMBO);
		_charaMain.init(levelDefense,levelOffense,levelAttackSpeed,levelAttackArea,levelAttackKnockback,levelCombo,isAutoAttack);

		//--------------------------------------
		// サブキャラ初期化
		//--------------------------------------
		_objChara = Instantiate(_pfCharaWitch);
		_objChara.transform.parent = this.transform;
		// The sub character starts offset, but update later places it in world space from the
		// history, so it does not simply ride along.
		_objChara.transform.localPosition = new Vector3(0f,POS_SUB_CHARA_Y,POS_SUB_CHARA_Y);
		_charaSub = _objChara.GetComponent<GM_PlayerChara>();
		levelDefense = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.WITCH_LEVEL_DEFENSE);
		levelOffense = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.WITCH_LEVEL_OFFENSE);
		levelAttackSpeed = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.WITCH_LEVEL_ATTACK_SPEED);
		levelAttackArea = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.WITCH_LEVEL_ATTACK_AREA);
		levelAttackKnockback = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.WITCH_LEVEL_ATTACK_KNOCKBACK);
		levelCombo = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.WITCH_LEVEL_COMBO);
		_charaSub.init(levelDefense,levelOffense,levelAttackSpeed,levelAttackArea,levelAttackKnockback,levelCombo,isAutoAttack);

		//--------------------------------------
		// 通過アイテムの吸い寄せエリア
		//--------------------------------------
		int level = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.LEVEL_MAGNET);
		_clsMagnet.init(level);

		//--------------------------------------
		// 初期配置
		//--------------------------------------
		float posX = 0f;
		float posY = MOVE_AREA_Y2 - START_MOVE_TIME*START_MOVE_TIME*0.5f*START_ACCEL;
		float posZ = 0f;
		// Matches the formula in update_Start at t = 0, so there is no jump on the first frame.
		posZ = GM_Enemy.getPositionZ(posY-ANCHOR_POINT_Y);
		setPosition(posX,posY,posZ);

		//--------------------------------------
		// 追尾情報初期化
		//--------------------------------------
		// 追尾フレーム保持
		level = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.LEVEL_FOLLOW);
		_framePosBefore = LEVELUP_FOLLOW[level];
		// The history is prefilled with the start position so the sub character does not sweep in
		// from the origin.
		_posBefore = new Vector3[_framePosBefore];
		for(int i=0; i<_framePosBefore; i++)
		{
			_posBefore[i] = this.transform.position;
		}

		// メインキャラ切替速度取得
		level = CMN_SaveData.getData(CMN_SaveData.SAVE_ID.LEVEL_CHANGE_SPEED);
		_charaChangeSpeed = LEVELUP_CHANGE_SPEED[level];
	}

	/// <summary>
	/// move is used only in DEAD. The history shift runs after the state update, in every state.
	/// </summary>
	public void update(float move)
	{
		switch(_state)
		{
			case STATE.START:
				update_Start();
				break;
			case STATE.PLAY:
				update_Play();
				break;
			case STATE.DAMAGE:
				update_Damage();
				break;
			case STATE.DEAD:
				update_Dead(move);
				break;
		}

		// 追尾情報更新
		for(int i=0; i<_framePosBefore-1; i++)
		{
			_posBefore[i] = _posBefore[i+1];
		}
		_posBefore[_framePosBefore-1] = this.transform.position;

		updateGauge();
	}

	/// <summary>
	/// limitTime counts down from 1.5 s, and posY = Y2 - 2.5*limitTime², which eases to a stop. For
	/// example, 0.5 s in, limitTime = 1.0 and posY = -5.3. At or below 0 the state switches to PLAY
	/// and Y snaps to Y2. The sub character is placed directly here, not from the history.
	/// </summary>
	protected void update_Start()
	{
		float posX = 0f;
		float posY = 0f;
		float posZ = 0f;
		float limitTime = START_MOVE_TIME - (Time.time - _time);
		posY = MOVE_AREA_Y2 - START_ACCEL*limitTime*limitTime*0.5f;
		if(limitTime <= 0f)
		{
			_state = STATE.PLAY;
			posY = MOVE_AREA_Y2;
		}
		posZ = GM_Enemy.getPositionZ(posY-ANCHOR_POINT_Y);
		setPosition(posX,posY,posZ);
		_charaSub.setPosition(posX,posY+POS_SUB_CHARA_Y,posZ+POS_SUB_CHARA_Y);
	}

	/// <summary>
	/// update_Damage also calls this, so the power-up timer keeps running while blinking. The 20 s
	/// expiry is checked only here, and setDamage ends the power-up on death.
	/// </summary>
	protected void update_Play()
	{
		control_Touch();

		if(_flgCharaChange)
		{
			changeChara();
		}

		if(_flgPowerUp)
		{
			if((Time.time - _powerupStartTime) > POWERUP_TIME)
			{
				_flgPowerUp = false;
				_charaMain.powerUp_End();
				_charaSub.powerUp_End();
			}
		}
	}

	/// <summary>
	/// Blinks every frame by alternating alpha between 1 and 0.1. After 3 s it returns to PLAY and
	/// restores full opacity, so no sprite is left faded.
	/// </summary>
	protected void update_Damage()
	{
		update_Play();

		if(_flgDamageAnime)
		{
			_charaMain.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			_charaSub.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		}
		else
		{
			_charaMain.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.1f);
			_charaSub.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.1f);
		}
		_flgDamageAnime = !_flgDamageAnime;

		if((Time.time-_time) >= DAMAGE_TIME)
		{
			_state = STATE.PLAY;
			_charaMain.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			_charaSub.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		}
	}

	/// <summary>
	/// Drifts down by move * _speed per frame while X stays fixed. setSpeed_Stop makes _speed 0 and
	/// freezes the drift. Only the sub character's Z is updated.
	/// </summary>
	protected void update_Dead(float move)
	{
		float posX = this.transform.position.x;
		float posY = this.transform.position.y - move * _speed;
		float posZ = GM_Enemy.getPositionZ(posY-ANCHOR_POINT_Y);
		setPosition(posX,posY,posZ);
		_charaSub.setPositionZ(posZ+POS_SUB_CHARA_Y);
	}

	public int getSpeed()
	{
		return _speed;
	}

	public void setSpeed_Normal()
	{
		_speed = SPEED_Y_NORMAL;
	}

	public void setSpeed_Stop()
	{
		_speed = 0;
	}

	protected void control_Touch()
	{
		//--------------------------------------
		// キャラ切替用タッチ制御
		//--------------------------------------
		CMN_Touch.TOUCH_STATE state = _btnCharaChange.checkTouch_Multi();
		// A swap exchanges the references at once, and changeChara then animates both sprites into
		// their new slots.
		if(state == CMN_Touch.TOUCH_STATE.BEGAN)
		{
			_flgCharaChange = true;
			_charaChangeStartTime = Time.time;
			_charaChangeTime = _charaChangeStartTime;


			// キャラ切替
			GM_PlayerChara charaTemp = _charaMain;
			_charaMain = _charaSub;
			_charaSub = charaTemp;

			// チャージ中なら消す
			if(_stateCharge != CHARGE_STATE.NONE)
			{
				// Charge drops back to START, not NONE, so its visuals are cleared. _timeBtn is
				// left unchanged, so a touch still held after the swap moves straight on to CHARGE
				// once the 0.3 s has passed.
				_stateCharge = CHARGE_STATE.START;
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge",false);
				_objChargeAura.SetActive(false);
			}

			_btnCharaChange.setButtonOn();

			GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_CHARA_CHANGE);
		}
		else if(state == CMN_Touch.TOUCH_STATE.END)
		{
			_btnCharaChange.setButtonOff();
		}

		//--------------------------------------
		// キャラ用タッチ制御
		//--------------------------------------
		state = _touchControl.checkTouch_Multi();
		if(state == CMN_Touch.TOUCH_STATE.BEGAN)
		{
			_posTouchBefore = _touchControl.getTouchPositionUI();
			_timeBtn = Time.time;

			// Only NONE advances, so a second touch-down during a charge does not restart it.
			if(_stateCharge == CHARGE_STATE.NONE)
			{
				_stateCharge = CHARGE_STATE.START;
			}
		}
		else if(state == CMN_Touch.TOUCH_STATE.END)
		{
			if(_stateCharge == CHARGE_STATE.MAX)
			{
				_stateCharge = CHARGE_STATE.NONE;
				_objChargeAura.GetComponent<Animator>().SetBool("flgChargeMax",false);
				_objChargeAura.SetActive(false);

				// チャージ攻撃前弾発射へ
				_attackInterval = _charaMain.attackCharge();
				_attackTime = Time.time;
			}
			else
			{
				// In manual mode, each release queues one attack if none is pending and the combo
				// is not finished. The first step zeroes the interval so the attack fires on this
				// frame's check.
				if((_charaMain.flgAutoAttack == false) && (_flgAttack == false) && (_attackStep < _charaMain.attackCombo))
				{
					if(_attackStep == 0)
					{
						_attackInterval = 0f;
						_attackTime = Time.time;
					}
					_flgAttack = true;
					_attackStep++;
				}
			}

			// Any charge below MAX is cancelled on release. The MAX branch has already set NONE,
			// so it skips this.
			if(_stateCharge != CHARGE_STATE.NONE)
			{
				_stateCharge = CHARGE_STATE.NONE;
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge",false);
				_objChargeAura.SetActive(false);
			}
		}
		else if(state == CMN_Touch.TOUCH_STATE.MOVE)
		{
			if((Time.time-_timeBtn) > BTN_MOVE_INTERVAL)
			{
				Vector2 posTouch = _touchControl.getTouchPositionUI();
				// The UI-space touch delta is added straight to the world position, then clamped
				// to the move area.
				Vector2 move = posTouch - _posTouchBefore;
				_posTouchBefore = posTouch;

				float posX = this.transform.position.x + move.x;
				if(posX < -MOVE_AREA_X)
				{
					posX = -MOVE_AREA_X;
				}
				else if(posX > MOVE_AREA_X)
				{
					posX = MOVE_AREA_X;
				}
				float posY = this.transform.position.y + move.y;
				if(posY < MOVE_AREA_Y2)
				{
					posY = MOVE_AREA_Y2;
				}
				else if(posY > MOVE_AREA_Y1)
				{
					posY = MOVE_AREA_Y1;
				}
				float posZ = GM_Enemy.getPositionZ(posY-ANCHOR_POINT_Y);
				setPosition(posX,posY,posZ);
			}
			else
			{
				// During the delay only the baseline follows the finger, so the first real move
				// has no jump.
				_posTouchBefore = _touchControl.getTouchPositionUI();
			}
		}

		// キャラ切替処理中は追尾処理しない
		if(_flgCharaChange)
		{
			return;
		}

		//--------------------------------------
		// サブキャラ情報更新
		//--------------------------------------
		_charaSub.setPosition(_posBefore[0].x,_posBefore[0].y+POS_SUB_CHARA_Y,_posBefore[0].z+POS_SUB_CHARA_Y);
		// The sub character returns its own next interval. The interval starts at 0, so the first
		// sub attack fires at once.
		if((Time.time-_subAttackTime) >= _subAttackInterval)
		{
			_subAttackTime = Time.time;
			_subAttackInterval = _charaSub.attackSub();
		}

		// Needs full SP and no active SP attack. Because of short-circuiting, the button is polled
		// only when both conditions hold. resetSP clears _flgAttackSP.
		if((_flgAttackSP == false)
			&& (_sp >= HP_SP_MAX)
			&& (_btnAttackSP.checkTouch_Multi() == CMN_Touch.TOUCH_STATE.BEGAN))
		{
			_flgAttackSP = true;
			_btnAttackSP.setButtonOn();
			_charaMain.attackSP();
		}

		// Auto mode fires whenever the interval has elapsed and no charge is in progress. A gap of
		// comboCancelTime or more restarts at step 1, and the last step wraps back to 0. With a
		// combo of 3, the steps run 1, 2, 3, 1, and so on.
		if(_charaMain.flgAutoAttack)
		{
			if(_stateCharge == CHARGE_STATE.NONE)
			{
				if((Time.time - _attackTime)>= _attackInterval)
				{
					if((Time.time - _attackTime) >= _charaMain.comboCancelTime)
					{
						_attackStep = 0;
					}
					_attackTime = Time.time;
					_attackStep++;
					_attackInterval = _charaMain.attackNormal(_attackStep,this.transform.position);
					if(_attackStep >= _charaMain.attackCombo)
					{
						_attackStep = 0;
					}
				}
			}

			if((Time.time - _attackTimePlus) >= _attackIntervalPlus)
			{
				_attackTimePlus = Time.time;
				// Receives the step value after any wrap, so right after the last combo hit it
				// sees 0.
				_attackIntervalPlus = _charaMain.attackNormalPlus(_attackStep,this.transform.position);
			}
		}
		else
		{
			// Manual mode: once the interval has passed, a queued tap fires at the current step.
			// With nothing queued, a pause of comboCancelTime or more ends the combo.
			if(((_attackStep > 0) && ((Time.time - _attackTime) >= _attackInterval)))
			{
				if(_flgAttack)
				{
					_flgAttack = false;
					_attackTime = Time.time;
					_attackInterval = _charaMain.attackNormal(_attackStep,this.transform.position);
				}
				else if((Time.time - _attackTime) >= _charaMain.comboCancelTime)
				{
					_attackStep = 0;
					_attackTime = Time.time;
				}
			}
		}

		//--------------------------------------
		// 攻撃ボタンチャージ管理
		//--------------------------------------
		if(_stateCharge == CHARGE_STATE.START)
		{
			if((Time.time-_timeBtn) >= CHARGE_START_TIME)
			{
				_stateCharge = CHARGE_STATE.CHARGE;
				_timeCharge = 0f;
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge",true);
				_objChargeAura.SetActive(true);
				_objChargeAura.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}
		}
		else if(_stateCharge == CHARGE_STATE.CHARGE)
		{
			if(_timeCharge < (CHARGE_TIME))
			{
				_timeCharge += Time.deltaTime;
				// The aura alpha ramps from 0 to 0.6 over the charge. For example, after 1.1 s it
				// is 0.3. Charge time is accumulated from deltaTime, not from Time.time.
				float alpha = (_timeCharge/CHARGE_TIME)*0.6f;
				_objChargeAura.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,alpha);
			}
			else
			{
				_stateCharge = CHARGE_STATE.MAX;
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge",false);
				_objChargeAura.GetComponent<Animator>().SetBool("flgChargeMax",true);

				GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_ATTACK_CHARGE_MAX);
			}
		}
	}

	/// <summary>
	/// Each frame, rate = time left now / time left at the previous frame, and each sprite keeps
	/// that fraction of its remaining gap to its target. This gives linear arrival at the deadline.
	/// For example, with 0.4 s total, 0.3 s left last frame and 0.2 s left now, rate = 2/3. When
	/// time runs out, positions snap, the history is refilled and the combo is reset, so the sub
	/// character does not replay old positions.
	/// </summary>
	protected void changeChara()
	{
		if((Time.time - _charaChangeStartTime) >= _charaChangeSpeed)
		{
			_flgCharaChange = false;
			_charaMain.transform.localPosition = new Vector3(0f,0f,0f);
			_charaSub.transform.localPosition = new Vector3(0f,POS_SUB_CHARA_Y,POS_SUB_CHARA_Y);

			_touchControl.checkTouch_Multi();
			_posTouchBefore = _touchControl.getTouchPositionUI();
			for(int i=0; i<_framePosBefore; i++)
			{
				_posBefore[i] = this.transform.position;
			}

			_attackStep = 0;
			_flgAttack = false;
			return;
		}

		float timeWhole = _charaChangeSpeed - (_charaChangeTime - _charaChangeStartTime);
		float timeDiff = _charaChangeSpeed - (Time.time - _charaChangeStartTime);
		float rate = timeDiff / timeWhole;

		Vector3 posTemp = new Vector3();

		// メインキャラ
		posTemp.x = this.transform.position.x - (this.transform.position.x-_charaMain.transform.position.x)*rate;
		posTemp.y = this.transform.position.y - (this.transform.position.y-_charaMain.transform.position.y)*rate;
		posTemp.z = GM_Enemy.getPositionZ(posTemp.y - ANCHOR_POINT_Y);
		_charaMain.setPosition(posTemp.x,posTemp.y,posTemp.z);

		// サブキャラ
		float posY = this.transform.position.y + POS_SUB_CHARA_Y;
		posTemp.x = this.transform.position.x - (this.transform.position.x-_charaSub.transform.position.x)*rate;
		posTemp.y = posY - (posY-_charaSub.transform.position.y)*rate;
		posTemp.z = GM_Enemy.getPositionZ(posTemp.y - ANCHOR_POINT_Y);
		_charaSub.setPosition(posTemp.x,posTemp.y,posTemp.z);

		_charaChangeTime = Time.time;
	}

	/// <summary>
	/// Scale X is value/1000. For example, HP 250 gives 0.25.
	/// </summary>
	protected void updateGauge()
	{
		float rate = _hp/(float)HP_SP_MAX;
		_objGaugeHP.transform.localScale = new Vector3(rate,1f,1f);
		rate = _sp/(float)HP_SP_MAX;
		_objGaugeSP.transform.localScale = new Vector3(rate,1f,1f);
	}

	/// <summary>
	/// Ignored outside PLAY. The loss is floor(damage * defense), so 30 * 0.75 = 22.5 gives 22. At
	/// or below 0, HP is clamped to 0, the state becomes DEAD, and charge, magnet and power-up are
	/// torn down. Otherwise the DAMAGE timer starts. The flash, camera shake and sound play in both
	/// cases.
	/// </summary>
	protected virtual void setDamage(int damage,float defense)
	{
		if(_state != STATE.PLAY)
		{
			return;
		}

		_hp -= (int)Mathf.Floor(damage * defense);
		if(_hp <= 0)
		{
			// 死亡
			_state = STATE.DEAD;
			_hp = 0;
			_charaMain.setDead();
			_charaSub.setDead();

			// 磁石消去
			_clsMagnet.delete();

			// チャージ中なら消す
			if(_stateCharge != CHARGE_STATE.NONE)
			{
				_stateCharge = CHARGE_STATE.NONE;
				_objChargeEF.GetComponent<Animator>().SetBool("flgCharge",false);
				_objChargeAura.SetActive(false);
			}

			if(_flgPowerUp)
			{
				_flgPowerUp = false;
				_charaMain.powerUp_End();
				_charaSub.powerUp_End();
			}
		}
		else
		{
			// ダメージ
			_state = STATE.DAMAGE;
			_time = Time.time;
		}
		_objDamageFlash.GetComponent<Animator>().SetTrigger("trgPlay");
		GameObject.Find("objCameraControl").GetComponent<GM_CameraControl>().shake(DAMAGE_SHAKE_POWER,DAMAGE_SHAKE_TIME);
		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_DAMAGE);
	}

	public void onTriggerEnter_Enemy(GM_Enemy enemy,float defense)
	{
		// Dead enemies cause no damage, and setDamage still applies its own state check.
		if(enemy.getState() == GM_Enemy.STATE.DEAD)
		{
			return;
		}

		setDamage(enemy._damage,defense);
	}

	public void onTriggerEnter_EnemyAttack(GM_EnemyAttack attack,float defense)
	{
		if(_state == STATE.DEAD)
		{
			return;
		}

		setDamage(attack._damage,defense);
	}

	/// <summary>
	/// Items are collected in DAMAGE too, and only DEAD blocks them. notKill = true leaves the kill
	/// count unchanged.
	/// </summary>
	public void onTriggerEnter_ItemMoney(GM_Item item)
	{
		if(_state == STATE.DEAD)
		{
			return;
		}

		addMoney(item._money);
		addScorePoint(item._score,true);
		item.setGetAction();

		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_GET_MONEY_00);
	}

	public void onTriggerEnter_ItemPowerUp(GM_Item item)
	{
		if(_state == STATE.DEAD)
		{
			return;
		}

		// Collecting again restarts the 20 s timer and calls powerUp_Start again.
		_flgPowerUp = true;
		_powerupStartTime = Time.time;
		_charaMain.powerUp_Start();
		_charaSub.powerUp_Start();
		addScorePoint(item._score,true);
		item.setGetAction();

		GameObject.Find("audioSE").GetComponent<GM_AudioSE>().play(GM_AudioSE.KIND.PLAYER_POWERUP);
	}

	public void addSP_EnemyDamage()
	{
		_sp += SP_ENEMY_DAMAGE;
		// At full SP the value is clamped and the button is shown at full brightness.
		if(_sp >= HP_SP_MAX)
		{
			_sp = HP_SP_MAX;
			_btnAttackSP.setButtonOff();
			_btnAttackSP.setColor(1f,1f,1f);
		}
	}

	public void addSP_EnemyDead()
	{
		_sp += SP_ENEMY_DEAD;
		if(_sp >= HP_SP_MAX)
		{
			_sp = HP_SP_MAX;
			_btnAttackSP.setButtonOff();
			_btnAttackSP.setColor(1f,1f,1f);
		}
	}

	/// <summary>
	/// Empties SP and re-arms the SP attack trigger, with the button tinted grey again.
	/// </summary>
	public void resetSP()
	{
		_sp = 0;
		_flgAttackSP = false;
		_btnAttackSP.setButtonOff();
		_btnAttackSP.setColor(BTN_ENABLE_COLOR,BTN_ENABLE_COLOR,BTN_ENABLE_COLOR);
	}

	/// <summary>
	/// The score is capped at SCORE_POINT_MAX. notKill = false also counts one kill, capped at
	/// SCORE_KILL_MAX.
	/// </summary>
	public void addScorePoint(int score,bool notKill)
	{
		_scorePoint += score;
		if(_scorePoint > SCORE_POINT_MAX)
		{
			_scorePoint = SCORE_POINT_MAX;
		}

		if(notKill == false)
		{
			_scoreKill ++;
			if(_scoreKill > SCORE_KILL_MAX)
			{
				_scoreKill = SCORE_KILL_MAX;
			}
		}
	}

	protected void addMoney(int score)
	{
		_scoreMoney += score;
		if(_scoreMoney > MONEY_MAX)
		{
			_scoreMoney = MONEY_MAX;
		}
	}

	/// <summary>
	/// Returns the larger adjustOffense of the two characters, and on a tie returns the main
	/// character's.
	/// </summary>
	public float getOffense()
	{
		float offenseOf1 = _charaMain.adjustOffense;
		float offenseOf2 = _charaSub.adjustOffense;

		if(offenseOf1 < offenseOf2)
		{
			return offenseOf2;
		}

		return offenseOf1;
	}
}
