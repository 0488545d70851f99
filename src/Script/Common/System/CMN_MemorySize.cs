/*
 * Derives from CMN_DebugText and adds only an empty per-frame Update.
 */
using UnityEngine;

public class CMN_MemorySize : CMN_DebugText {
	// ---------- 更新 ----------
	void Update() {
	}
}
