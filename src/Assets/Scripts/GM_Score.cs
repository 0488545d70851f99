using UnityEngine;

public class GM_Score : MonoBehaviour
{
	public bool _overNull = false;				// < スコア表示をnullにしておく場合はtrue

	// オブジェクト
	public Sprite[] _spriteNum;					// 0 ～ 9, null のスプライト
	public SpriteRenderer[] _renderNum;			// スコア表示に使う数量

	// 変数
	private int _length;						// 桁数
	private int[] _num;							// 表示中の数字を保持しておく



	// Use this for initialization
	void Awake()
	{
	}



	// 初期化
	public void init()
	{
		// 初期化
		_length = _renderNum.Length;
		_num = new int[_length];


		for(int l=0; l<_length; l++)
		{
			// 99 matches no sprite index, so the first setScore redraws every slot.
			_num[l] = 99;

		}
	}



	// スコアを更新
	public void setScore(int score)
	{
		// Slot l shows the 10^l digit. For example, 305 on four slots gives 5, 0, 3, then 10 for
		// blank. Digits beyond the slot count are dropped.
		int length = score.ToString().Length;		// スコアの桁数

		// スコアの桁数まで1桁づつ取り出して処理
		for(int l=0; l<_length; l++)
		{
			int num;

			if(length < l + 1)	{ num = 10; }										// スコアの桁数外
			else				{ num = (score % (int)Mathf.Pow(10, l+1) / (1 * (int)Mathf.Pow(10, l))); }	// スコアの桁数内



			if(num != _num[l])			// 値が変更された時
			{
				_num[l] = num;

				// Unless _overNull is set, blank slots show sprite 0. _num still stores 10.
				if(!_overNull && num == 10)	{ num = 0; }		// < スコア表示をnullにしておく場合にnum = 10なら0にしておく

				_renderNum[l].sprite = _spriteNum[num];
			}
		}
	}
	// 色を変更
	public void setColor(float r, float g, float b, float a)
	{
		for(int l=0; l<_length; l++)
		{
			_renderNum[l].color = new Color(r, g, b, a);
		}
	}
}
