/*
 * Stores integer game data in PlayerPrefs under keys made from SAVE_ID names, and reads a missing
 * key as 0 by writing 0 first.
 */
using UnityEngine;

public class CMN_SaveData : MonoBehaviour {
	// ----- 
	// 保存データID定義 -----
	// ----- 
	public enum SAVE_ID {
		MONEY = 0,		// 初期状態
		CLEAR_STAGE,
		
		LEVEL_MAGNET,
		LEVEL_FOLLOW,
		LEVEL_CHANGE_SPEED,
		
		KNIGHT_LEVEL_DEFENSE,
		KNIGHT_LEVEL_OFFENSE,
		KNIGHT_LEVEL_ATTACK_SPEED,
		KNIGHT_LEVEL_ATTACK_AREA,
		KNIGHT_LEVEL_ATTACK_KNOCKBACK,
		KNIGHT_LEVEL_COMBO,
		
		WITCH_LEVEL_DEFENSE,
		WITCH_LEVEL_OFFENSE,
		WITCH_LEVEL_ATTACK_SPEED,
		WITCH_LEVEL_ATTACK_AREA,
		WITCH_LEVEL_ATTACK_KNOCKBACK,
		WITCH_LEVEL_COMBO,
		
		SCORE_ST01,		// ST01記録
		KILL_ST01,
		SCORE_ST02,		// ST02記録
		KILL_ST02,
		SCORE_ST03,		// ST03記録
		KILL_ST03,
		SCORE_ST04,		// ST04記録
		KILL_ST04,
		SCORE_ST05,		// ST05記録
		KILL_ST05,
		SCORE_ST06,		// ST06記録
		KILL_ST06,
		SCORE_ST07,		// ST07記録
		KILL_ST07,
		SCORE_ST08,		// ST08記録
		KILL_ST08,
		SCORE_ST09,		// ST09記録
		KILL_ST09,
		SCORE_ST11,		// ST11記録
		KILL_ST11,
		SCORE_ST12,		// ST12記録
		KILL_ST12,
		SCORE_ST13,		// ST13記録
		KILL_ST13,
		SCORE_ST14,		// ST14記録
		KILL_ST14,
		SCORE_ST15,		// ST15記録
		KILL_ST15,
		SCORE_ST16,		// ST16記録
		KILL_ST16,
		SCORE_ST17,		// ST17記録
		KILL_ST17,
		SCORE_ST18,		// ST18記録
		KILL_ST18,
		SCORE_ST19,		// ST19記録
		KILL_ST19,
		SCORE_ENDLESS01,		// ENDLESS01記録
		KILL_ENDLESS01,
		SCORE_ENDLESS02,		// ENDLESS02記録
		KILL_ENDLESS02,	
		SCORE_ENDLESS03,		// ENDLESS03記録
		KILL_ENDLESS03,
		SCORE_ENDLESS04,		// ENDLESS04記録
		KILL_ENDLESS04,
		
		FLAG_PROGRESS,				// ゲーム進行管理
		
		ITEM_DOLL,					// ドールを持っているかどうか
		ITEM_BONUS_BALL,			// ボーナスゲーム抽選で当たり球が追加されているかどうか
		
		AD_COUNT,	                // 広告を見てもらった回数
		
		OPTION_BTN_LAYOUT,			// 操作設定
		OPTION_AUTO_ATTACK,			// 自動攻撃
	}
	
	// ----------------------------------
	// メソッド
	// ----------------------------------
	// 保存
	public static void setData( SAVE_ID id, int value ) {
		// SAVE_ID.ITEM_DOLL, for example, is stored under the key "ITEM_DOLL".
		PlayerPrefs.SetInt( id.ToString(), value );
	}
	
	// 保存データ取得
	public static int getData( SAVE_ID id ) {
		string key = id.ToString();
		// キー情報に保存データがない場合は初期化
		if( PlayerPrefs.HasKey( key ) == false ) {
			// Because of this write, a read creates the key, and HasKey is true afterwards even if
			// nothing was ever saved.
			PlayerPrefs.SetInt( key, 0 );
		}
		return PlayerPrefs.GetInt( key );
	}
}
