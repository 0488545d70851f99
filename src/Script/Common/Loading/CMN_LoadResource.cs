/*
	リソース（主にプレハブ）を予め読み込み設定しておき、
	同じシーンに存在するSpawn_Controlの欲しいリソースの設定名に応じて
	該当するリソースを渡す為のスクリプト
*/

using UnityEngine;
using System.Collections;

public class CMN_LoadResource : MonoBehaviour {
	[SerializeField]
	private string[] sprites;
	[SerializeField]
	private string[] audios;
	/// <summary>
	/// Each entry is a whole Sprite[] from one path, not one sprite; holding them keeps those
	/// assets referenced, so Resources.UnloadUnusedAssets does not free them.
	/// </summary>
	private System.Collections.ArrayList _listSprite;	// 格納用リスト
	private System.Collections.ArrayList _listAudio;	// 格納用リスト
	
	// ---------- 初期化 ----------
	void Awake() {
		_listSprite = new ArrayList();
		_listAudio = new ArrayList();
		loadResourceAll();
	}
	
	// ---- リソースのセットを行う ----
	private void loadResourceAll() {
		// スプライト画像の読み込みと格納
		foreach( string path in sprites ) {
			// Empty Inspector entries are skipped rather than loaded.
			if( path != string.Empty ) {
				Sprite[] sp = Resources.LoadAll<Sprite>( path );
				_listSprite.Add( sp );
			}
		}
		
		// オーディオの読み込みと格納
		foreach( string path in audios ) {
			if( path != string.Empty ) {
				AudioClip[] audioClips = Resources.LoadAll<AudioClip>( path );
				_listAudio.Add( audioClips );
			}
		}
	}
	
	public void loadSprite( string path ) {
		// Appends another path's sprites at runtime after those loaded in Awake.
		Sprite[] sp = Resources.LoadAll<Sprite>( path );
		_listSprite.Add( sp );
	}
}
