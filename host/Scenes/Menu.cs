// The menu (Menu_Main: the quest, custom and etc windows under Menu_SceneManager) and the
// loading scene from the menu into the game (Game_Load).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes {
	[Scene( "Menu_Main" )]
	static void Menu_Main() {
		Build.common();
		Build.draw( Build.obj( "BG", null, 0, 0, 1 ), "bg_menu" );

		// ステージ選択を次のシーンへ渡す（GM_Global は DontDestroyOnLoad）
		Build.add<GM_Global>( "objGlobal" );

		Menu_AudioSE se = Build.add<Menu_AudioSE>( "audioSE" );
		se._clipSelect = Build.clip( "se_select", 0.3f );
		se._clipLevelUp = Build.clip( "se_levelup", 1f );
		se._clipGameStart = Build.clip( "se_game_start", 1.5f );

		Menu_AudioBGM bgm = Build.add<Menu_AudioBGM>( "clsAudioBGM" );
		bgm._clipMenu00 = Build.clip( "bgm_menu00", 60f );

		// 窓より先に作る: Awake で各窓の init を呼ぶ
		Menu_SceneManager mgr = Build.add<Menu_SceneManager>( "SceneManager" );
		// The manager is handed the same BGM and SE components created above, so the scene has one
		// of each.
		mgr._clsAudioBGM = bgm;
		mgr._clsAudioSE = se;
		// The three tabs sit in a row at y -5.3, 2.4 apart and 2.2 wide each, so neighbouring tabs
		// leave a 0.2 gap (-3.5..-1.3, -1.1..1.1, 1.3..3.5).
		mgr._btnMainTab_Quest = Build.touch( "btnMainTab_Quest", null, -2.4f, -5.3f, 2.2f, 1f, "tab_quest" );
		mgr._btnMainTab_Custom = Build.touch( "btnMainTab_Custom", null, 0f, -5.3f, 2.2f, 1f, "tab_custom" );
		mgr._btnMainTab_Etc = Build.touch( "btnMainTab_Etc", null, 2.4f, -5.3f, 2.2f, 1f, "tab_etc" );
		// Each window builder returns only the root GameObject with no parent; the manager gets
		// these roots, not the window components added to them.
		mgr._objWindow_Quest = MenuParts.questWindow();
		mgr._objWindow_Custom = MenuParts.customWindow();
		mgr._objWindow_Etc = MenuParts.etcWindow();
	}

	// ゲームの読み込み: 絵と音のフォルダーを先に読み、Game_Main へ
	[Scene( "Game_Load" )]
	static void Game_Load() {
		// This must come before CMN_LoadResource is given the folder paths, because it is what
		// fills those Resources folders.
		MenuParts.registerGameResources();
		loading( "Game_Main" );
		CMN_LoadResource res = Build.add<CMN_LoadResource>( "LoadResource" );
		// The target members are named by string, sprites and audios; each gets a one-element
		// array holding one folder path.
		Build.set( res, "sprites", new[] { MenuParts.GAME_SPRITES } );
		Build.set( res, "audios", new[] { MenuParts.GAME_SOUNDS } );
	}
}

// メニューの部品（窓、ボタン、スコア、レベル表記）
static class MenuParts {
	/// <summary>
	/// The same folder paths are filled by registerGameResources and then read back through
	/// CMN_LoadResource in Game_Load.
	/// </summary>
	public const string GAME_SPRITES = "Game/Sprite";
	public const string GAME_SOUNDS = "Game/Sound";

	// ----- 部品 -----
	// レベル表記（10段階は lv1..lv10、3段階は lv1of3..lv3of3）
	public static Menu_Text_Level level( string name, GameObject parent, float x, float y, int max ) {
		GameObject go = Build.obj( name, parent, x, y );
		Build.draw( go, null );
		Menu_Text_Level t = Build.add<Menu_Text_Level>( go );
		// The sprites are built in level order, so index 0 is level 1: max 3 gives lv1of3, lv2of3,
		// lv3of3, and max 10 gives lv1..lv10.
		t._spriteNum = Enumerable.Range( 1, max ).Select( n => Build.sprite( max == 3 ? "lv" + n + "of3" : "lv" + n ) ).ToArray();
		return t;
	}

	// 窓（背景の絵は名前から: objWindow_Quest -> window_quest、windowDoll -> window_doll）
	// 手前に開く窓（z が負）は画面を覆う当たり判定を自分のボタンの奥に持ち、下のボタンへのタッチを止める
	static GameObject window( string name, GameObject parent, float z = 0 ) {
		GameObject go = Build.obj( name, parent, 0, 0, z );
		// The order of the Replace calls matters and Replace is case-sensitive. objWindow_Quest
		// gives Quest; removing obj first would leave Window_Quest, which the lowercase window
		// would not match. Other traces: clsWindowStore gives Store, windowLevelup gives Levelup,
		// and objWorldNormal gives WorldNormal, so the art is window_worldnormal.
		string art = name.Replace( "objWindow_", "" ).Replace( "clsWindow", "" ).Replace( "window", "" ).Replace( "obj", "" );
		Build.draw( go, "window_" + art.ToLowerInvariant() );
		// Only windows built with a negative z get the guard. The three main windows and the
		// sub-windows use z 0 and have none.
		if( z < 0 ) { Build.box( Build.obj( "touchGuard", go, 0, 0, 0.5f ), 7.2f, 11.84f ); }
		return go;
	}

	/// <summary>
	/// Opens in front at z -1, with one CMN_WindowEnter button centred horizontally at height
	/// enterY.
	/// </summary>
	public static CMN_WindowEnter enterWindow( string name, GameObject parent, float enterY ) {
		GameObject go = window( name, parent, -1 );
		CMN_WindowEnter w = Build.add<CMN_WindowEnter>( go );
		w._btnEnter = Build.button( "btnEnter", go, 0, enterY, 2.4f, 0.9f );
		return w;
	}

	/// <summary>
	/// The OK and Cancel buttons sit 1.2 left and right of centre at y -1 on a front window at z
	/// -1.
	/// </summary>
	static CMN_WindowOkCancel okCancelWindow( string name, GameObject parent ) {
		GameObject go = window( name, parent, -1 );
		CMN_WindowOkCancel w = Build.add<CMN_WindowOkCancel>( go );
		w._btnOK = Build.button( "btnOK", go, -1.2f, -1f, 2f, 0.9f );
		w._btnCancel = Build.button( "btnCancel", go, 1.2f, -1f, 2f, 0.9f );
		return w;
	}

	// ----- クエスト -----
	public static GameObject questWindow() {
		GameObject win = window( "objWindow_Quest", null );
		Menu_WindowQuest q = Build.add<Menu_WindowQuest>( win );
		q._objWorldNormal = window( "objWorldNormal", win );
		q._objWorldExtra = window( "objWorldExtra", win );
		// Each world gets nine stages. Normal ids are 01..09, padded to two digits by the 00
		// format, and extra ids are 11..19. The value i only picks the slot in the 3x3 grid.
		for( int i = 0; i < 9; i++ ) {
			stage( q, q._objWorldNormal, ( i + 1 ).ToString( "00" ), i );
			stage( q, q._objWorldExtra, ( i + 11 ).ToString(), i );
		}
		// Endless 01 and 02 belong to the normal world and 03 and 04 to the extra world, placed at
		// x -1.2 and 1.2.
		endless( q, q._objWorldNormal, "01", -1.2f );
		endless( q, q._objWorldNormal, "02", 1.2f );
		endless( q, q._objWorldExtra, "03", -1.2f );
		endless( q, q._objWorldExtra, "04", 1.2f );
		// This button is a child of the quest window itself, not of either world object.
		q._btnWorldChange = Build.button( "btnWorldChange", win, 2.4f, 4.9f, 2f, 0.8f, "btnWorld_normal", "btnWorld_extra" );
		return win;
	}

	// ステージボタン（3x3）とクリアの星
	static void stage( Menu_WindowQuest q, GameObject world, string id, int i ) {
		// i % 3 gives the column (x -2.2, 0, 2.2) and i / 3 gives the row (y 3.5, 1.9, 0.3). For
		// example, i 4 lands at (0, 1.9).
		CMN_Button b = Build.button( "btnStage" + id, world, ( i % 3 - 1 ) * 2.2f, 3.5f - ( i / 3 ) * 1.6f, 2f, 1.3f );
		// The star is a child of the button, placed inside its upper right area (half-size 1 by
		// 0.65).
		Build.draw( Build.obj( "ClearStar", b.gameObject, 0.7f, 0.4f ), "clear_star" );
		// The member name comes from the id, for example _btnStage05 or _btnStage15, so eighteen
		// stage members are set in all.
		Build.set( q, "_btnStage" + id, b );
	}

	// エンドレスボタンと最高スコア
	static void endless( Menu_WindowQuest q, GameObject world, string id, float x ) {
		CMN_Button b = Build.button( "btnEndless" + id, world, x, -1.4f, 2.2f, 1.4f );
		Build.set( q, "_btnEndless" + id, b );
		// The score is a child of its endless button, 0.35 below its centre. Its member name
		// shares the id with the button, as in _clsScore_Endless01 and _btnEndless01.
		Build.set( q, "_clsScore_Endless" + id, Build.score( "clsScore_Endless" + id, b.gameObject, 0, -0.35f, 8, 0.24f ) );
	}

	// ----- カスタム -----
	static readonly string[] CHARA_ROWS = { "Offense", "AttackSpeed", "AttackArea", "KnockBack", "Combo", "Defense" };
	/// <summary>
	/// These are the common window's rows. Knight and witch both use CHARA_ROWS, in which Combo is
	/// the only row that gets the 3-step level display.
	/// </summary>
	static readonly string[] COMMON_ROWS = { "Magnet", "Follow", "ChangeSpeed" };

	public static GameObject customWindow() {
		GameObject win = window( "objWindow_Custom", null );
		Menu_WindowCustom c = Build.add<Menu_WindowCustom>( win );
		// The three character tabs sit in a row at y 4.6, 2.2 apart.
		c._btnChara_Common = Build.button( "btnChara_Common", win, -2.2f, 4.6f, 2f, 0.9f );
		c._btnChara_Knight = Build.button( "btnChara_Knight", win, 0f, 4.6f, 2f, 0.9f );
		c._btnChara_Witch = Build.button( "btnChara_Witch", win, 2.2f, 4.6f, 2f, 0.9f );
		c._clsScoreMoney = Build.score( "clsScoreMoney", win, 1f, 3.6f, 8, 0.24f );

		// The three sub-windows are children of the custom window at z 0, so none of them gets a
		// touch guard.
		GameObject common = window( "objWindow_Common", win );
		Menu_WindowCustom_Common cc = Build.add<Menu_WindowCustom_Common>( common );
		rows( cc, common, COMMON_ROWS );
		cc._objItemDoll = Build.obj( "objItemDoll", common, -1.2f, -2f );
		Build.draw( cc._objItemDoll, "item_doll" );
		cc._objItemBGBall = Build.obj( "objItemBGBall", common, 1.2f, -2f );
		Build.draw( cc._objItemBGBall, "item_bgball" );

		GameObject knight = window( "objWindow_Knight", win );
		// Knight and witch take the same row names, so both components get identically named
		// members.
		rows( Build.add<Menu_WindowCustom_Knight>( knight ), knight, CHARA_ROWS );
		GameObject witch = window( "objWindow_Witch", win );
		rows( Build.add<Menu_WindowCustom_Witch>( witch ), witch, CHARA_ROWS );

		// 3つの窓が共有するレベルアップ窓
		Menu_LevelupWindow up = levelupWindow( win );
		// Each of the three components was passed to rows as a Menu_WindowCustom_Base, so
		// GetComponent with the base type finds it. This must follow levelupWindow so that up
		// exists.
		foreach( GameObject w in new[] { common, knight, witch } ) {
			w.GetComponent<Menu_WindowCustom_Base>()._windowLevelup = up;
		}
		c._objWindow_Common = common;
		c._objWindow_Knight = knight;
		c._objWindow_Witch = witch;
		return win;
	}

	// 1行: 項目名、レベル、レベルアップボタン（値段のスコア付き）
	static void rows( Menu_WindowCustom_Base target, GameObject win, string[] names ) {
		for( int i = 0; i < names.Length; i++ ) {
			string n = names[i];
			// Row i sits at y 2.6 - i. The six character rows run from 2.6 down to -2.4, and the
			// three common rows from 2.6 to 0.6, above the items at -2.
			float y = 2.6f - i * 1f;
			// Only the sprite name is lowercased: AttackSpeed loads text_attackspeed, while the
			// object keeps the name text_AttackSpeed.
			Sprite text = Build.sprite( "text_" + n.ToLowerInvariant() );
			// The renderer and the target's _sprText_ member end up holding the same loaded
			// Sprite.
			Build.draw( Build.obj( "text_" + n, win, -2f, y ), null ).sprite = text;
			Build.set( target, "_sprText_" + n, text );
			// Combo gets a 3-step level display and every other row gets 10 steps.
			Build.set( target, "_textLevel_" + n, level( "textLevel_" + n, win, 0.2f, y, n == "Combo" ? 3 : 10 ) );
			CMN_Button b = Build.button( "btnLevelup_" + n, win, 2f, y, 2.4f, 0.8f, "btnLevelup", "btnLevelup_gray" );
			// The price score is added onto the button object itself, using the overload without a
			// name.
			Build.score( b.gameObject, 6, 0.24f );
			// This stores the button's GameObject, unlike the stage and endless buttons, which are
			// stored as CMN_Button.
			Build.set( target, "_btnLevelup_" + n, b.gameObject );
		}
	}

	static Menu_LevelupWindow levelupWindow( GameObject parent ) {
		GameObject go = window( "windowLevelup", parent, -1 );
		Menu_LevelupWindow up = Build.add<Menu_LevelupWindow>( go );
		up._srText = Build.draw( Build.obj( "srText", go, 0, 2f ), null );
		// The 10-step and 3-step before/after displays share the same spots (x -1 and 1, y 0.8),
		// so each pair overlaps.
		up._clsTextLevel10_Before = level( "clsTextLevel10_Before", go, -1f, 0.8f, 10 );
		up._clsTextLevel10_After = level( "clsTextLevel10_After", go, 1f, 0.8f, 10 );
		up._clsTextLevel03_Before = level( "clsTextLevel03_Before", go, -1f, 0.8f, 3 );
		up._clsTextLevel03_After = level( "clsTextLevel03_After", go, 1f, 0.8f, 3 );
		up._clsScore_Money = Build.score( "clsScore_Money", go, 0, -0.4f, 6, 0.24f );
		up._btnOK = Build.button( "btnOK", go, -1.2f, -2f, 2f, 0.9f );
		up._btnCancel = Build.button( "btnCancel", go, 1.2f, -2f, 2f, 0.9f );
		return up;
	}

	// ----- その他 -----
	public static GameObject etcWindow() {
		GameObject win = window( "objWindow_Etc", null );
		Menu_WindowEtc e = Build.add<Menu_WindowEtc>( win );
		// The four buttons form a column from y 2.5 down to -2, 1.5 apart.
		e._btnHelp = Build.button( "btnHelp", win, 0, 2.5f, 3f, 1f );
		e._btnStore = Build.button( "btnStore", win, 0, 1f, 3f, 1f );
		e._btnOption = Build.button( "btnOption", win, 0, -0.5f, 3f, 1f );
		e._btnTitle = Build.button( "btnTitle", win, 0, -2f, 3f, 1f );
		// Help is a plain enter window with its button at y -3.5, while store and option have
		// their own builders.
		e._clsWindowHelp = enterWindow( "clsWindowHelp", win, -3.5f );
		e._clsWindowStore = storeWindow( win );
		e._clsWindowOption = optionWindow( win );
		return win;
	}

	static Menu_WindowEtc_Store storeWindow( GameObject parent ) {
		GameObject go = window( "clsWindowStore", parent, -1 );
		Menu_WindowEtc_Store s = Build.add<Menu_WindowEtc_Store>( go );
		s._btnClose = Build.button( "btnClose", go, 2.6f, 4.4f, 1f, 1f );
		s._btnDoll = Build.button( "btnDoll", go, -1.4f, 1.5f, 2.4f, 2.4f );
		s._btnBGBall = Build.button( "btnBGBall", go, 1.4f, 1.5f, 2.4f, 2.4f );
		s._btnRestore = Build.button( "btnRestore", go, 0, -2f, 3f, 1f );
		// デバッグ用の消費ボタン（製品では出さない）
		s._btnDebugConsumeA = Build.button( "btnDebugConsumeA", go, -1.4f, -3.5f, 2f, 0.8f );
		// Both debug buttons are built and deactivated at once; the store component still holds
		// references to them.
		s._btnDebugConsumeA.gameObject.SetActive( false );
		s._btnDebugConsumeB = Build.button( "btnDebugConsumeB", go, 1.4f, -3.5f, 2f, 0.8f );
		s._btnDebugConsumeB.gameObject.SetActive( false );
		// windowConnect is a bare window with no component of its own, only its art and touch
		// guard.
		s._windowConnect = window( "windowConnect", go, -1 );
		s._windowDoll = okCancelWindow( "windowDoll", go );
		s._windowBGBall = okCancelWindow( "windowBGBall", go );
		s._windowRestoreComplete = enterWindow( "windowRestoreComplete", go, -1f );
		s._windowDollComplete = enterWindow( "windowDollComplete", go, -1f );
		s._windowBGBallComplete = enterWindow( "windowBGBallComplete", go, -1f );
		s._windowError = enterWindow( "windowError", go, -1f );
		return s;
	}

	static Menu_WindowEtc_Option optionWindow( GameObject parent ) {
		GameObject go = window( "clsWindowOption", parent, -1 );
		Menu_WindowEtc_Option o = Build.add<Menu_WindowEtc_Option>( go );
		// The buttons come in left/right pairs at x -1.2 and 1.2 on rows y 1.5, 0 and -2.5.
		o._btnLayoutA = Build.button( "btnLayoutA", go, -1.2f, 1.5f, 2f, 1f );
		o._btnLayoutB = Build.button( "btnLayoutB", go, 1.2f, 1.5f, 2f, 1f );
		o._btnAutoAttackOff = Build.button( "btnAutoAttackOff", go, -1.2f, 0f, 2f, 1f );
		o._btnAutoAttackOn = Build.button( "btnAutoAttackOn", go, 1.2f, 0f, 2f, 1f );
		o._btnEnter = Build.button( "btnEnter", go, -1.2f, -2.5f, 2f, 1f );
		o._btnCancel = Build.button( "btnCancel", go, 1.2f, -2.5f, 2f, 1f );
		return o;
	}

	// ----- ゲームのリソース -----
	// Resources のフォルダーに、ゲームの絵（背景: _sprStage01a -> bg_stage01a）と音（BGM と SE の項目名）を置く（一度だけ）
	public static void registerGameResources() {
		// Only the sprite folder is checked, but its result decides for both folders, so a later
		// Game_Load registers nothing again.
		if( Resources.LoadAll<Sprite>( GAME_SPRITES ).Length > 0 ) { return; }
		// Every public instance Sprite field of GM_BG yields one sprite. Substring(4) drops four
		// leading characters, so each such field name needs at least four.
		Resources.register( GAME_SPRITES, fieldNames( typeof( Sprite ), typeof( GM_BG ) )
			.Select( n => Build.sprite( "bg_" + n.Substring( 4 ).ToLowerInvariant() ) ).ToArray() );
		// Clip fields of the three audio classes go into one folder, one clip per field after
		// leading underscores are trimmed; a name found in two classes is loaded twice.
		Resources.register( GAME_SOUNDS, fieldNames( typeof( AudioClip ), typeof( GM_AudioBGM ), typeof( GM_AudioSE ), typeof( GM_AudioSE_Pause ) )
			.Select( n => Build.clip( n.TrimStart( '_' ) ) ).ToArray() );
	}

	// クラスの持つ絵や音の項目の名前
	static string[] fieldNames( Type asset, params Type[] owners ) {
		// Only public instance fields whose type is exactly the asset type are taken, so arrays
		// and derived types are skipped. Owners are read in the order given.
		return owners.SelectMany( t => t.GetFields( BindingFlags.Instance | BindingFlags.Public ) )
			.Where( f => f.FieldType == asset ).Select( f => f.Name ).ToArray();
	}
}
