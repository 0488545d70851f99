/*
 * Holds read-only tables, one per upgradable stat, of the money each level-up costs, indexed by
 * level and inherited by subclasses. The combo table has three entries, the others have ten, and
 * each table ends in 0.
 */
using UnityEngine;

public class Menu_DefineLevel : MonoBehaviour
{
	// コイン
	// 1レベル当たりのレベルアップに必要なマネー
	protected readonly int[] LEVELUP_MONEY_COMMON = new int[10] {
		100, 500, 1000, 3000, 5000, 10000, 30000, 50000, 100000, 0
	};



	// コンボ
	// 1レベル当たりのレベルアップに必要なマネー
	protected readonly int[] LEVELUP_MONEY_COMBO = new int[3] {
		3000, 30000, 0
	};



	// 磁石
	// 1レベル当たりのレベルアップに必要なマネー
	protected readonly int[] LEVELUP_MONEY_MAGNET = new int[10] {
		100, 300, 600, 1000, 2500, 5000, 10000, 25000, 50000, 0
	};



	// 追従
	// 1レベル当たりのレベルアップに必要なマネー
	protected readonly int[] LEVELUP_MONEY_FOLLOW = new int[10] {
		100, 300, 600, 1000, 2500, 5000, 10000, 25000, 50000, 0
	};



	// キャラ交換速度
	// 1レベル当たりのレベルアップに必要なマネー
	protected readonly int[] LEVELUP_MONEY_CHANGE_SPEED = new int[10] {
		100, 300, 600, 1000, 2500, 5000, 10000, 25000, 50000, 0
	};
}
