/*
 * Converts a vertical pull into a launch force. getPower caps the pull at 2 world units, sets the
 * bar's y scale to the resulting 0–1 fraction and returns the same fraction of _powerMax.
 * resetGauge sets the bar back to zero.
 */
using UnityEngine;

public class SBG_PowerGauge : MonoBehaviour
{
	private const float PULL_LENGTH_MAX = 2.0f;			// 最大パワーになる引っ張りの長さ（ワールド座標）

	public float _powerMax = 600.0f;		// 飛ばす力の最大値（ボールのAddForceに使う）
	public GameObject _objGauge;			// ゲージのバー（localScale.yで溜まり具合を表示する）


	// タッチ開始位置から今の位置までの引っ張りで飛ばす力を求め、ゲージに表示する
	public float getPower( float startY, float nowY )
	{
		// 引っ張った長さ（最大の長さを超えないようにする）
		float length = Mathf.Abs( startY - nowY );
		// For example, a 3-unit pull is cut to 2, which gives rate 1 and the full 600 at the
		// default _powerMax.
		if( length > PULL_LENGTH_MAX )	length = PULL_LENGTH_MAX;

		// ゲージの溜まり具合（0～1）
		float rate = length / PULL_LENGTH_MAX;
		_objGauge.transform.localScale = new Vector3( 1.0f, rate, 1.0f );

		return _powerMax * rate;
	}

	// ゲージを空にする
	public void resetGauge()
	{
		_objGauge.transform.localScale = new Vector3( 1.0f, 0f, 1.0f );
	}
}
