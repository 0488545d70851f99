/*
 * Sets screen orientation and fits a 720×1184 design area onto the device screen. It chooses the
 * orthographic size and the camera viewport rect from the ratio of screen height to width.
 */
using UnityEngine;

public class CMN_Camera2D : MonoBehaviour {
	public const float BASE_SCREEN_WIDTH = 720.0f;
	public const float BASE_SCREEN_HEIGHT = 1184.0f;
	
	// 立画面
	public ScreenOrientation _orientation = ScreenOrientation.Portrait;
	
	// ---------- 初期化 ----------
	void Awake() {
		// 立画面のみ
		setScreenOrientation( _orientation );
	}
	
	public void setScreenOrientation( ScreenOrientation orientation ) {
		Screen.orientation = orientation;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;

		float rSetScreen;	// セットした画面の比率
		float rMainScreen;	// メイン画面の実際の比率
		float rFitScreen;	// メイン画面に合わせた、メイン画面内でのセット画面の比率

		Camera camera = gameObject.GetComponent<Camera>();

		// 横立画面の場合
		if( orientation == ScreenOrientation.AutoRotation || orientation == ScreenOrientation.Landscape || orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight ) {
			// カメラ設定
			camera.orthographicSize = BASE_SCREEN_WIDTH / 200.0f;		// 横サイズに合わせて表示する Hightのサイズは縦サイズの半分ぐらい
			rSetScreen = BASE_SCREEN_WIDTH / BASE_SCREEN_HEIGHT;
			rMainScreen = (float)Screen.height / (float)Screen.width;
			// 横基準力
			if( rSetScreen > rMainScreen ) {
				// 特に調整なし
				camera.rect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
			}
			// 縦基準
			else{
				// カメラの表示位置の調整
				rFitScreen = rSetScreen / rMainScreen;
				camera.rect = new Rect( 0.0f, (1.0f - rFitScreen)*0.5f, 1.0f, rFitScreen );
			}
		}
		// 縦画面の場合
		else {
			// カメラ設定
			camera.orthographicSize = 5.92f;		// 横サイズに合わせて表示する Hightのサイズは縦サイズの半分ぐらい
			// In portrait the design ratio is 1184/720 ≈ 1.644, compared with the device's
			// height/width.
			rSetScreen = BASE_SCREEN_HEIGHT / BASE_SCREEN_WIDTH;
			rMainScreen = (float)Screen.height / (float)Screen.width;
			// 横基準
			if( rSetScreen > rMainScreen ) {
				// カメラの横位置の調整
				rFitScreen = rMainScreen / rSetScreen;
				// Screen relatively wider than the design, e.g. 1536×2048 gives 1.333: fit =
				// 1.333/1.644 ≈ 0.811, so the viewport is 81% wide starting at x ≈ 0.095, leaving
				// bars at both sides.
				camera.rect = new Rect( (1.0f - rFitScreen)*0.5f, 0.0f, rFitScreen, 1.0f );
			}
			// 縦基準
			else{
				// Screen relatively taller, e.g. 1080×1920 gives 1.778: the size grows by
				// 1.778/1.644 ≈ 1.081 to about 6.40, keeping the full design width and showing
				// extra height.
				camera.orthographicSize *= rMainScreen / rSetScreen;
				camera.rect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
			}
		}
	}
	
	public void setPosition( float x, float y ) {
		transform.position = new Vector3( x, y, transform.position.z );
	}
}
