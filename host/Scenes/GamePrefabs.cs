// The game scene's parts as the editor held them: the pair (objPlayer) with its knight and witch
// and every attack, the enemies and bosses, the enemy shots, the items, the scores, the sounds and
// the ad. Public so that the tutorial and other scenes build the same parts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ENEMY = GM_EnemyList.ENEMY;
using ITEM = GM_ItemManager.KIND;
using KIND = GM_PlayerAttack.KIND;

public static class GamePrefabs {
	// 画面の手前から奥へ（OverlapPoint は z の小さい物を選ぶ: 操作エリアは z 0 の攻撃や敵の弾より手前）
	public const float Z_WINDOW = -5f;
	public const float Z_BUTTON = -1f;
	public const float Z_TOUCH = -0.5f;
	/// <summary>
	/// Other depths are derived from these: the ad prefab at Z_WINDOW - 2 = -7, the damage flash at
	/// Z_BUTTON + 0.5 = -0.5, and the background layers at Z_BG - 2 and Z_BG - 3.
	/// </summary>
	public const float Z_BG = 1000f;

	// ----- アニメーション -----
	// 色（透明度）を時間で変えるクリップ
	public static Animator.Clip fade( Animator anim, string name, float length, params (float time, float alpha)[] keys ) {
		// Each key sets SpriteRenderer.color to white with the given alpha at the given time. Keys
		// are added in argument order without sorting, and length is independent of the key times.
		Animator.Clip c = new Animator.Clip { name = name, length = length };
		foreach( var k in keys ) {
			c.keys.Add( new Animator.Key { time = k.time, component = "SpriteRenderer", field = "color", value = new Color( 1, 1, 1, k.alpha ) } );
		}
		anim.clips.Add( c );
		return c;
	}

	// 絵とアニメーターだけの物
	public static GameObject sprite( string name, GameObject parent, string spriteName, float x = 0, float y = 0, float z = 0 ) {
		GameObject go = Build.obj( name, parent, x, y, z );
		Build.draw( go, spriteName );
		// Every part made this way carries an Animator, so callers can add clips to it through
		// GetComponent.
		Build.add<Animator>( go );
		return go;
	}

	// ----- 自機の攻撃 -----
	// GM_PlayerAttack と子の当たり判定。斬撃・全体・爆発は、アニメーションの終わりに flgOn が立つ
	public static GameObject attack( string name, KIND kind, int damage, float w, float h, float length, float offsetY = 0f,
		float back = 0.1f, int backTime = 6, GM_AudioSE.KIND sound = GM_AudioSE.KIND.ENEMY_DAMAGE_00 ) {
		// The sprite has the same name as the prefab.
		GameObject pf = Build.prefab( name );
		Build.draw( pf, name );
		Animator anim = Build.add<Animator>( pf );
		CMN_AnimatorFlag flag = Build.add<CMN_AnimatorFlag>( pf );
		GM_PlayerAttack cls = Build.add<GM_PlayerAttack>( pf );
		cls._kind = kind;
		cls._clsAnime = flag;
		cls._soundDamage = sound;
		cls._damage = damage;
		cls._backPower = back;
		cls._backTime = backTime;
		// ALL attacks shake harder and longer (0.3 for 20) than every other kind (0.05 for 4).
		cls._shakePower = kind == KIND.ALL ? 0.3f : 0.05f;
		cls._shakeTime = kind == KIND.ALL ? 20 : 4;
		cls._posOffset = new Vector2( 0, offsetY );
		// Only ALL and SHOOT_HEAVY are kill attacks.
		cls._killAttack = kind == KIND.ALL || kind == KIND.SHOOT_HEAVY;
		// SHOOT_WITCH_BOMB gets a clip started by trgBomb. SHOOT_LIGHT and SHOOT_HEAVY get no
		// clip, so their length is unused (both callers pass 0). Every other kind gets a clip that
		// plays when enabled.
		if( kind == KIND.SHOOT_WITCH_BOMB ) {
			Build.clipSets( anim, "bomb", length, "CMN_AnimatorFlag", "flgOn", true ).trigger = "trgBomb";
		}
		else if( kind != KIND.SHOOT_LIGHT && kind != KIND.SHOOT_HEAVY ) {
			Build.clipSets( anim, "attack", length, "CMN_AnimatorFlag", "flgOn", true ).onEnable = true;
		}
		// The hit box is a trigger child carrying GM_PlayerAttackArea. The sprite, Animator and
		// flag stay on the parent.
		GameObject area = Build.obj( "AttackArea", pf );
		Build.box( area, w, h, true );
		Build.add<GM_PlayerAttackArea>( area );
		return pf;
	}

	// ボスが消える時に画面の敵と弾を消す攻撃
	public static GameObject resetAttack() {
		// The reset attack uses 99999999 damage over the full 7.2 by 11.84 screen for 0.5 seconds,
		// with no knockback and no sound.
		return attack( "pfResetAttack", KIND.ALL, 99999999, 7.2f, 11.84f, 0.5f, 0f, 0f, 0, GM_AudioSE.KIND.NONE );
	}

	// ----- 自機 -----
	static T chara<T>( string name, string spriteName ) where T : GM_PlayerChara {
		GameObject pf = Build.prefab( name );
		Build.draw( pf, spriteName );
		// The character's hit box is a trigger of 0.5 by 0.6.
		Build.box( pf, 0.5f, 0.6f, true );
		Animator anim = Build.add<Animator>( pf );
		// On trgDead the character fades from its current alpha to 0 at the 1-second mark.
		fade( anim, "dead", 1f, ( 1f, 0f ) ).trigger = "trgDead";
		T cls = Build.add<T>( pf );
		GameObject ef = sprite( "objPowerUpEF", pf, spriteName + "_powerup" );
		// The power-up effect's looping 0.5-second clip has no keys. It plays when enabled, and
		// the effect is drawn with spriteName plus "_powerup".
		ef.GetComponent<Animator>().clips.Add( new Animator.Clip { name = "powerup", length = 0.5f, loop = true, onEnable = true } );
		cls._objPowerUpEF = ef;
		return cls;
	}

	public static GameObject knight() {
		GM_PlayerChara_Knight k = chara<GM_PlayerChara_Knight>( "pfCharaKnight", "knight" );
		k._sprChargeAura = Build.sprite( "knight_charge_aura" );
		// The positional arguments are damage, width, height, clip length, forward offset and
		// knockback. The first three combo hits use 10, 10 and 12 damage with the default 0.1
		// knockback for 6.
		k._pfAttackNormal1 = attack( "pfAttackNormal1", KIND.SLASH, 10, 1.6f, 1.0f, 0.2f, 0.7f );
		k._pfAttackNormal2 = attack( "pfAttackNormal2", KIND.SLASH, 10, 1.6f, 1.0f, 0.2f, 0.7f );
		k._pfAttackNormal3 = attack( "pfAttackNormal3", KIND.SLASH, 12, 1.8f, 1.1f, 0.2f, 0.7f );
		// From the fourth hit on, knockback rises to 0.15, and the seventh hit reaches 20 damage
		// with 0.2 knockback.
		k._pfAttackNormal4 = attack( "pfAttackNormal4", KIND.SLASH, 15, 2.0f, 1.2f, 0.25f, 0.8f, 0.15f );
		k._pfAttackNormal5 = attack( "pfAttackNormal5", KIND.SLASH, 15, 2.0f, 1.2f, 0.25f, 0.8f, 0.15f );
		k._pfAttackNormal6 = attack( "pfAttackNormal6", KIND.SLASH, 18, 2.2f, 1.3f, 0.25f, 0.8f, 0.15f );
		k._pfAttackNormal7 = attack( "pfAttackNormal7", KIND.SLASH, 20, 2.4f, 1.4f, 0.3f, 0.9f, 0.2f );
		// The charge slash deals 40 damage on a 3.0 by 2.0 area, with knockback 0.3 held for 10
		// and the ENEMY_DAMAGE_01 sound.
		k._pfAttackCharge = attack( "pfAttackCharge", KIND.SLASH, 40, 3.0f, 2.0f, 0.4f, 1.0f, 0.3f, 10, GM_AudioSE.KIND.ENEMY_DAMAGE_01 );
		k._pfAttackSub1 = attack( "pfAttackSub1", KIND.SLASH, 6, 1.4f, 0.9f, 0.2f, 0.6f );
		k._pfAttackSub2 = attack( "pfAttackSub2", KIND.SLASH, 6, 1.4f, 0.9f, 0.2f, 0.6f );
		// The SP attack is a full-screen ALL attack dealing 60 damage.
		k._pfAttackSP = attack( "pfAttackSP", KIND.ALL, 60, 7.2f, 11.84f, 1.0f, 0f, 0.1f, 10, GM_AudioSE.KIND.ENEMY_DAMAGE_02 );
		return k.gameObject;
	}

	public static GameObject witch() {
		GM_PlayerChara_Witch w = chara<GM_PlayerChara_Witch>( "pfCharaWitch", "witch" );
		w._sprChargeAura = Build.sprite( "witch_charge_aura" );
		// The light shot has clip length 0, since SHOOT_LIGHT gets no clip, and a tiny knockback
		// of 0.01 for 2.
		w._pfAttackShoot = attack( "pfAttackShoot", KIND.SHOOT_LIGHT, 3, 0.2f, 0.4f, 0f, 0.3f, 0.01f, 2 );
		w._pfAttackBomb = attack( "pfAttackBomb", KIND.SHOOT_WITCH_BOMB, 6, 0.4f, 0.4f, 0.3f, 0.3f );
		// The witch's charge and SP prefabs are requested under the same names as the knight's,
		// "pfAttackCharge" and "pfAttackSP".
		w._pfAttackCharge = attack( "pfAttackCharge", KIND.SHOOT_HEAVY, 30, 1.5f, 1.5f, 0f, 0.5f, 0.2f, 10, GM_AudioSE.KIND.ENEMY_DAMAGE_01 );
		w._pfAttackSP = attack( "pfAttackSP", KIND.ALL, 60, 7.2f, 11.84f, 1.0f, 0f, 0.1f, 10, GM_AudioSE.KIND.ENEMY_DAMAGE_02 );
		return w.gameObject;
	}

	// objPlayer（T は GM_PlayerManager かチュートリアルのもの）と、画面の操作部品:
	// 操作エリア、HP/SP の窓（State_HP&SPGauge）、SP ボタン（BtnAttackSP）、切替ボタン（BtnCharaChange）、被弾の光
	public static T player<T>() where T : GM_PlayerManager {
		// The pair's root starts at y -5, z 600.
		GameObject objPlayer = Build.obj( "objPlayer", null, 0, -5f, 600f );
		T pm = Build.add<T>( objPlayer );

		GameObject aura = sprite( "objChargeAura", objPlayer, "charge_aura", 0, 0, -0.1f );
		// This keyless looping clip is tied to flgChargeMax.
		aura.GetComponent<Animator>().clips.Add( new Animator.Clip { name = "max", boolName = "flgChargeMax", length = 0.4f, loop = true } );
		pm._objChargeAura = aura;
		GameObject ef = sprite( "objChargeEF", objPlayer, "charge_ef", 0, 0, -0.2f );
		ef.GetComponent<SpriteRenderer>().color = new Color( 1, 1, 1, 0 );
		Animator efAnim = ef.GetComponent<Animator>();
		// The effect starts transparent. With flgCharge true it fades to alpha 1, and the next
		// clip, marked false through Last(), fades it back to 0. Both take 0.1 seconds.
		fade( efAnim, "charge", 0.1f, ( 0f, 1f ) ).boolName = "flgCharge";
		fade( efAnim, "stop", 0.1f, ( 0f, 0f ) ).boolName = "flgCharge";
		efAnim.clips.Last().boolValue = false;
		pm._objChargeEF = ef;

		GameObject magnet = Build.obj( "clsMagnet", objPlayer );
		// The magnet is a trigger circle of radius 0.3, a child of the pair's root.
		Build.circle( magnet, 0.3f, true );
		pm._clsMagnet = Build.add<GM_PlayerMagnet>( magnet );

		// Each character prefab is built here together with its own attack prefabs.
		pm._pfCharaKnight = knight();
		pm._pfCharaWitch = witch();

		// 操作部品（画面に固定）
		pm._touchControl = Build.touch( "touchControl", null, 0, 0, 7.2f, 11.84f );
		// touch() takes no z, so the full-screen control area is moved to Z_TOUCH. That puts it in
		// front of the attacks and shots at z 0 but behind the buttons.
		pm._touchControl.transform.position = new Vector3( 0, 0, Z_TOUCH );

		GameObject status = Build.obj( "State_HP&SPGauge", null, -1.5f, -4.68f, Z_BUTTON );
		Build.draw( Build.obj( "StatusWindow", status ), "status_window" );
		// The HP and SP gauges sit 0.1 nearer than the status window, 0.3 apart vertically.
		pm._objGaugeHP = Build.obj( "objGaugeHP", status, -0.9f, 0.15f, -0.1f );
		Build.draw( pm._objGaugeHP, "gauge_hp" );
		pm._objGaugeSP = Build.obj( "objGaugeSP", status, -0.9f, -0.15f, -0.1f );
		Build.draw( pm._objGaugeSP, "gauge_sp" );

		GameObject btnSP = Build.obj( "BtnAttackSP", null, 1.2f, -5.04f, Z_BUTTON );
		// Each button hangs under a plain holder at Z_BUTTON, and its sprites default to
		// "btnAttackSP_off" and "btnAttackSP_on".
		pm._btnAttackSP = Build.button( "btnAttackSP", btnSP, 0, 0, 1.3f, 1.3f );
		GameObject btnChange = Build.obj( "BtnCharaChange", null, 2.7f, -5.04f, Z_BUTTON );
		pm._btnCharaChange = Build.button( "btnCharaChange", btnChange, 0, 0, 1.3f, 1.3f );

		// The flash lies at Z_BUTTON + 0.5 = -0.5 and starts transparent. On trgPlay it jumps to
		// alpha 0.6, then fades to 0 at 0.3 seconds.
		pm._objDamageFlash = sprite( "objDamageFlash", null, "damage_flash", 0, 0, Z_BUTTON + 0.5f );
		pm._objDamageFlash.GetComponent<SpriteRenderer>().color = new Color( 1, 1, 1, 0 );
		fade( pm._objDamageFlash.GetComponent<Animator>(), "flash", 0.3f, ( 0f, 0.6f ), ( 0.3f, 0f ) ).trigger = "trgPlay";
		return pm;
	}

	// ----- 敵 -----
	// 敵の弾（GM_EnemyAttack、タグ Enemy_Attack）
	public static GameObject enemyShot( string name, int damage ) {
		GameObject pf = Build.prefab( name );
		pf.tag = "Enemy_Attack";
		Build.draw( pf, name );
		// The shot is a trigger circle of radius 0.15, and its anchor uses the same 0.15.
		Build.circle( pf, 0.15f, true );
		// gravityScale 0 keeps the shot from falling.
		Build.add<Rigidbody2D>( pf ).gravityScale = 0;
		GM_EnemyAttack a = Build.add<GM_EnemyAttack>( pf );
		a._anchorPoint = new Vector2( 0.15f, 0.15f );
		a._damage = damage;
		a._score = 10;
		return pf;
	}

	// 名前の頭 → AI、体力、速さ（1フレームの移動量）、当たった時の攻撃力、点数、落とす物
	static readonly (string name, Type ai, float life, float speed, int damage, int score, ITEM[] items)[] ENEMIES = {
		( "EnemySlimeSP", typeof( GM_Enemy_Common_Normal ), 10, 0.01f, 200, 200, new[] { ITEM.POWERUP } ),
		( "EnemySlimeGold", typeof( GM_Enemy_SlimeGold ), 500, 0.01f, 200, 1000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "EnemySlime", typeof( GM_Enemy_Common_Normal ), 15, 0.015f, 200, 100, new[] { ITEM.MONEY_0001 } ),
		( "EnemyBigSlime", typeof( GM_Enemy_Common_Normal ), 20, 0.01f, 200, 300, new[] { ITEM.MONEY_0010, ITEM.MONEY_0001, ITEM.MONEY_0001 } ),
		( "EnemyMushroom", typeof( GM_Enemy_Common_Normal ), 20, 0f, 200, 150, new[] { ITEM.MONEY_0005 } ),
		( "EnemySnake", typeof( GM_Enemy_Common_Chaser ), 15, 0.02f, 200, 150, new[] { ITEM.MONEY_0005 } ),
		( "EnemyBat", typeof( GM_Enemy_Common_Chaser ), 10, 0.03f, 200, 150, new[] { ITEM.MONEY_0005 } ),
		( "EnemyGhost", typeof( GM_Enemy_Ghost00 ), 15, 0.01f, 200, 150, new[] { ITEM.MONEY_0005 } ),
		( "EnemySkeleton", typeof( GM_Enemy_Common_Normal ), 20, 0.015f, 200, 200, new[] { ITEM.MONEY_0010 } ),
		( "EnemyScorpion", typeof( GM_Enemy_Common_Chaser ), 20, 0.02f, 200, 200, new[] { ITEM.MONEY_0010 } ),
		( "EnemyDevil", typeof( GM_Enemy_Devil00 ), 20, 0f, 200, 300, new[] { ITEM.MONEY_0010 } ),
		( "EnemyFlower", typeof( GM_Enemy_Flower00 ), 20, 0f, 200, 300, new[] { ITEM.MONEY_0010 } ),
		( "EnemyStrongGhost", typeof( GM_Enemy_StrongGhost00 ), 20, 0f, 200, 300, new[] { ITEM.MONEY_0050 } ),
		( "EnemyWormFire", typeof( GM_Enemy_Fire00 ), 10, 0.05f, 100, 50, new ITEM[0] ),
		( "EnemyWorm", typeof( GM_Enemy_Worm00 ), 20, 0f, 200, 300, new[] { ITEM.MONEY_0010 } ),
		( "EnemyWoodMan", typeof( GM_Enemy_Common_Chaser ), 20, 0.015f, 200, 200, new[] { ITEM.MONEY_0010 } ),
		( "BossSerpentZako", typeof( GM_Enemy_Boss_Serpent_Zako00 ), 10, 0.03f, 200, 100, new[] { ITEM.MONEY_0001 } ),
		( "BossBatZako", typeof( GM_Enemy_Common_Chaser ), 10, 0.03f, 200, 100, new[] { ITEM.MONEY_0001 } ),
		( "BossPriestFire", typeof( GM_Enemy_Fire00 ), 10, 0.06f, 100, 50, new ITEM[0] ),
		( "BossPrinceFire", typeof( GM_Enemy_Fire00 ), 10, 0.06f, 100, 50, new ITEM[0] ),
		( "BossKingFire", typeof( GM_Enemy_Fire00 ), 10, 0.06f, 100, 50, new ITEM[0] ),
		( "BossKingZako", typeof( GM_Enemy_Common_Chaser ), 10, 0.03f, 200, 100, new[] { ITEM.MONEY_0001 } ),
		( "BossCrystal01", typeof( GM_Enemy_Boss_Crystal01 ), 10, 0.03f, 200, 100, new[] { ITEM.MONEY_0001 } ),
		( "BossCrystal11", typeof( GM_Enemy_Boss_Crystal01 ), 10, 0.03f, 200, 100, new[] { ITEM.MONEY_0001 } ),
		( "BossSerpent", null, 600, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossWoodTree", null, 600, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossBat", null, 600, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossGolem", null, 700, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossPriest", null, 700, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossSpirit", null, 700, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossCrystal", null, 800, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossPrince", null, 800, 0f, 100, 10000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0100, ITEM.MONEY_0100 } ),
		( "BossKing", null, 1000, 0f, 150, 50000, new[] { ITEM.MONEY_0500, ITEM.MONEY_0500, ITEM.MONEY_0500 } ),
	};

	// ボスが持つ子（表示と死亡エフェクト）
	static readonly string[] BOSS_PARTS = { "_objBody", "_objFoot", "_objFace", "_objShadow", "_objDeadEF00", "_objDeadEF01" };

	// 敵のプレハブ（name は GM_EnemyManager の項目名から _pf を除いたもの、例 EnemySlime00、BossSerpent10）。
	// ai を渡すと、その AI で同じ値の敵（チュートリアルのスライムなど）
	public static GameObject enemy( string name, GameObject shot, GameObject bossShot, GameObject magicSquare, GameObject reset, Type ai = null ) {
		// First takes the first entry whose name is a prefix of name, so longer names must come
		// before their prefixes. "EnemySlimeSP00" must hit "EnemySlimeSP" before "EnemySlime", and
		// "BossKingZako" must precede "BossKing". A name with no matching entry makes First throw.
		var spec = ENEMIES.First( e => name.StartsWith( e.name ) );
		// Names ending 10 to 13 are hard: "BossSerpent10" is hard, "EnemySlime00" is not.
		bool hard = name.EndsWith( "10" ) || name.EndsWith( "11" ) || name.EndsWith( "12" ) || name.EndsWith( "13" );
		// Table entries with a null AI are bosses.
		bool boss = spec.ai == null;
		// The AI comes from the argument, then the table, then for bosses the type named
		// "GM_Enemy_Boss_" plus the name after "Boss". "BossSerpent10" looks up
		// GM_Enemy_Boss_Serpent10.
		ai = ai ?? spec.ai ?? typeof( GM_Enemy ).Assembly.GetType( "GM_Enemy_Boss_" + name.Substring( 4 ) );
		// The half-size gives a 2 by 2 box for bosses and 0.6 by 0.6 for the rest, and it is
		// reused as the anchor.
		float size = boss ? 1.0f : 0.3f;

		GameObject pf = Build.prefab( "pf" + name );
		pf.tag = "Enemy";
		// A boss root has no sprite. It is drawn by the part children added below.
		if( !boss ) { Build.draw( pf, name ); }
		Build.box( pf, size * 2, size * 2 );
		Build.add<Rigidbody2D>( pf ).gravityScale = 0;
		Build.add<Animator>( pf );
		GM_Enemy e = (GM_Enemy)pf.AddComponent( ai );
		e._anchorPoint = new Vector2( size, size );
		// Only hard bosses get 1.5 times the life: BossKing10 gets 1000 * 1.5 = 1500.
		e._life = boss && hard ? spec.life * 1.5f : spec.life;
		e._speed = spec.speed;
		// Hard damage uses integer math: 200 * 3 / 2 = 300, 150 gives 225, 100 gives 150.
		e._damage = hard ? spec.damage * 3 / 2 : spec.damage;
		e._score = hard ? spec.score * 2 : spec.score;
		// This is judged from the table's AI, not from an override, so only the fire entries are
		// marked.
		e._notKill = spec.ai == typeof( GM_Enemy_Fire00 );
		e._knockback = boss ? 0f : 1f;
		// This is the table's own array, not a copy, so every prefab made from the same entry
		// shares it.
		e._item = spec.items;

		// Only these five AI types get extra fields. Others keep their component defaults.
		switch( e ) {
			case GM_Enemy_Ghost00 g:
				g._speedX = 0.02f;
				g._timeMoveX = 1.5f;
				break;
			case GM_Enemy_Devil00 d:
				d._tackleReadyTime = 1.0f;
				d._tackleSpeed = 0.08f;
				break;
			case GM_Enemy_Flower00 f:
				f._pfAttack = shot;
				f._attackInterval = 2.0f;
				f._attackSpeed = 0.05f;
				f._attackRot = 30;
				// The shot count is the last digit of the name: "EnemyFlower03" fires 3 ways.
				f._attackWay = name[name.Length - 1] - '0';
				break;
			case GM_Enemy_StrongGhost00 s:
				s._pfAttack = shot;
				s._attackInterval = 1.5f;
				s._attackSpeed = 0.05f;
				s._attackWay = 1;
				s._attackRot = 40;
				break;
			case GM_Enemy_Worm00 w:
				w._attackInterval = 2.0f;
				w._attackRot = 30;
				w._attackWay = 1;
				// The last two characters pick the fire: "EnemyWorm10" gives ENEMY.WORM_FIRE_10.
				// Enum.Parse throws if no such member exists.
				w._fireID = (ENEMY)Enum.Parse( typeof( ENEMY ), "WORM_FIRE_" + name.Substring( name.Length - 2 ) );
				break;
		}

		// ボスの子とプレハブ（クラスが持つ項目だけ）
		foreach( FieldInfo f in boss ? ai.GetFields() : new FieldInfo[0] ) {
			if( BOSS_PARTS.Contains( f.Name ) ) {
				string part = f.Name.Substring( 1 );
				// The child takes the field name without its underscore, and its sprite is the
				// enemy name plus the part in lowercase. "_objFace" on "BossSerpent10" gives the
				// child "objFace" drawn with "BossSerpent10_face". Dead-effect children get no
				// sprite.
				GameObject child = sprite( part, pf, part.StartsWith( "objDeadEF" ) ? null : name + "_" + part.Substring( 3 ).ToLower() );
				f.SetValue( e, child );
			}
			else if( f.Name == "_pfAttack" ) { f.SetValue( e, bossShot ); }
			else if( f.Name == "_pfMagicSquare" ) { f.SetValue( e, magicSquare ); }
			else if( f.Name == "_pfResetAttack" ) { f.SetValue( e, reset ); }
		}
		// 王の変身: 体のアニメーションが終わると flgOn が立つ
		if( boss && name.StartsWith( "BossKing" ) ) {
			// This finds objBody only because the loop above created it from the king AI's
			// _objBody field.
			GameObject body = pf.transform.FindChild( "objBody" ).gameObject;
			Build.add<CMN_AnimatorFlag>( body );
			// On trgTransform, the body's 2-second clip sets its flag's flgOn to true at the end.
			Build.clipSets( body.GetComponent<Animator>(), "transform", 2.0f, "CMN_AnimatorFlag", "flgOn", true ).trigger = "trgTransform";
		}
		return pf;
	}

	// GM_EnemyManager（objEnemy）と、そのすべての敵のプレハブ
	public static GM_EnemyManager enemyManager() {
		GM_EnemyManager em = Build.add<GM_EnemyManager>( "objEnemy" );
		// The shot, boss shot, magic square and reset attack are built once and handed to every
		// enemy.
		GameObject shot = enemyShot( "pfEnemyShot", 100 );
		GameObject bossShot = enemyShot( "pfBossShot", 100 );
		GameObject magicSquare = Build.prefab( "pfMagicSquare" );
		Build.draw( magicSquare, "magic_square" );
		Build.add<Animator>( magicSquare );
		GameObject reset = resetAttack();
		// Every public GameObject field is filled with the prefab named after "_pf": the field
		// "_pfEnemySlime00" gets enemy("EnemySlime00").
		foreach( FieldInfo f in typeof( GM_EnemyManager ).GetFields().Where( f => f.FieldType == typeof( GameObject ) ) ) {
			f.SetValue( em, enemy( f.Name.Substring( 3 ), shot, bossShot, magicSquare, reset ) );
		}
		return em;
	}

	// ----- アイテム -----
	public static GameObject item( string name, string tag, int money, int score ) {
		GameObject pf = Build.prefab( name );
		pf.tag = tag;
		Build.draw( pf, name );
		// The item box is solid, 0.3 by 0.3, and the anchor is half of it.
		Build.box( pf, 0.3f, 0.3f );
		Build.add<Rigidbody2D>( pf ).gravityScale = 0;
		GM_Item it = Build.add<GM_Item>( pf );
		it._anchorPoint = new Vector2( 0.15f, 0.15f );
		it._money = money;
		it._score = score;
		return pf;
	}

	// GM_ItemManager（objItem）: お金のアイテムは名前の額を、パワーアップは時間の間の力を
	public static GM_ItemManager itemManager() {
		GM_ItemManager im = Build.add<GM_ItemManager>( "objItem" );
		// Money items score 10 times their value: pfMoney0500 gives 500 money and 5000 points. The
		// power-up gives no money and 500 points.
		im._pfPowerUp = item( "pfPowerUp", "Item_PowerUp", 0, 500 );
		im._pfMoney0001 = item( "pfMoney0001", "Item_Money", 1, 10 );
		im._pfMoney0005 = item( "pfMoney0005", "Item_Money", 5, 50 );
		im._pfMoney0010 = item( "pfMoney0010", "Item_Money", 10, 100 );
		im._pfMoney0050 = item( "pfMoney0050", "Item_Money", 50, 500 );
		im._pfMoney0100 = item( "pfMoney0100", "Item_Money", 100, 1000 );
		im._pfMoney0500 = item( "pfMoney0500", "Item_Money", 500, 5000 );
		return im;
	}

	// ----- 画面の部品 -----
	// 上の表示（Header）: スコア、撃破数、獲得金額
	public static (GameObject header, GM_Score point, GM_Score kill, GM_Score money) header() {
		GameObject header = Build.obj( "Header", null, 0, 0, Z_BUTTON );
		Build.draw( Build.obj( "LabelScore", header, -3.0f, 5.6f ), "label_score" );
		// Each score's ones digit sits at the given x, and its higher digits run leftward from
		// there.
		GM_Score point = Build.score( "clsScorePoint", header, 0.6f, 5.6f, 8 );
		Build.draw( Build.obj( "LabelKill", header, -3.0f, 5.15f ), "label_kill" );
		GM_Score kill = Build.score( "clsScoreKill", header, -1.2f, 5.15f, 5 );
		Build.draw( Build.obj( "LabelMoney", header, -0.6f, 5.15f ), "label_money" );
		return ( header, point, kill, Build.score( "clsScoreMoney", header, 2.0f, 5.15f, 8 ) );
	}

	// 名前の付いた音をクラスのすべての AudioClip の項目に（_clipXxx → "SE_Xxx" など）
	public static T audio<T>( string name, string prefix, float length = 1f ) where T : MonoBehaviour {
		T a = Build.add<T>( name );
		foreach( FieldInfo f in typeof( T ).GetFields().Where( f => f.FieldType == typeof( AudioClip ) ) ) {
			// Substring(5) drops "_clip": "_clipBallPush" with "SE_" becomes "SE_BallPush". Every
			// AudioClip field of the type gets the same length.
			f.SetValue( a, Build.clip( prefix + f.Name.Substring( 5 ), length ) );
		}
		return a;
	}

	public static GM_AudioSE audioSE() { return audio<GM_AudioSE>( "audioSE", "SE_" ); }

	public static GM_AudioSE_Pause audioSE_Pause() { return audio<GM_AudioSE_Pause>( "audioSE_Pause", "SE_" ); }

	/// <summary>
	/// The BGM clips are 4 seconds long, where sound effects keep the default 1.
	/// </summary>
	public static GM_AudioBGM audioBGM() { return audio<GM_AudioBGM>( "clsAudioBGM", "BGM_", 4f ); }

	// 広告（Ad_UnityAds）: 用意できない時と失敗した時の窓、再生後の窓
	public static GameObject unityAds() {
		GameObject pf = Build.prefab( "pfUnityAds" );
		// The ad layer sits at Z_WINDOW - 2 = -7, in front of the game windows.
		pf.transform.position = new Vector3( 0, 0, Z_WINDOW - 2 );
		Ad_UnityAds ads = Build.add<Ad_UnityAds>( pf );
		ads._clsWindow_InitFailed = adWindow( "clsWindow_InitFailed", pf, "ad_init_failed" );
		ads._clsWindow_PlayFailed = adWindow( "clsWindow_PlayFailed", pf, "ad_play_failed" );
		// The finish window is a plain image with no button, unlike the two failure windows.
		ads._objWindow_PlayFinish = Build.obj( "objWindow_PlayFinish", pf );
		Build.draw( ads._objWindow_PlayFinish, "ad_play_finish" );
		return pf;
	}

	static Ad_WindowFailed adWindow( string name, GameObject parent, string spriteName ) {
		GameObject go = Build.obj( name, parent );
		Build.draw( go, spriteName );
		Ad_WindowFailed w = Build.add<Ad_WindowFailed>( go );
		// The OK control is a 2.0 by 0.8 touch area, 1.0 below the window centre, drawn with
		// "btn_ok".
		w._btnEnter = Build.touch( "btnEnter", go, 0, -1.0f, 2.0f, 0.8f, "btn_ok" );
		return w;
	}
}
