using UnityEngine;

public class Menu_Text_Level : MonoBehaviour
{
	public Sprite[] _spriteNum;		// 各レベルのスプライト


	// Use this for initialization
	void Awake()
	{
	}



	// レベル設定
	public void setLevel(int num)
	{
		// スプライト更新
		this.GetComponent<SpriteRenderer>().sprite = _spriteNum[num];
	}
}
