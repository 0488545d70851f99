/*
 * Starts loading the scene named in _nextSceneName asynchronously in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CMN_Loading : MonoBehaviour {
	public string _nextSceneName;
	
	private void Start() {
		SceneManager.LoadSceneAsync( _nextSceneName );
	}
}
