/*
 * Starts the async load of _nextSceneName once, on the first Update, and ignores later frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CMN_Splash : MonoBehaviour {
	public string _nextSceneName;
	
	private bool _flgLoadStarted = false;
	
	// ---------- 更新 ----------
	void Update() {
		if( _flgLoadStarted ) {
			return;
		}
		// Setting the flag before loading keeps later frames from starting a second load.
		_flgLoadStarted = true;
		SceneManager.LoadSceneAsync( _nextSceneName );
	}
}
