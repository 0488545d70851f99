using UnityEngine;

public class GM_WarningWindow : MonoBehaviour
{
	public GameObject _objFontWarning;		// 警告の文字アニメーションオブジェクト



	// Use this for initialization
	void Awake()
	{
	}



	// 演出起動
	public void play()
	{
		// The window is activated before the text animation trigger fires.
		this.gameObject.SetActive(true);

		// 文字アニメーション
		_objFontWarning.GetComponent<Animator>().SetTrigger("trgPlay");
	}
}
