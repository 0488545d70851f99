// The endings, played by Menu_Loading as the story goes on: leaves fall, the end shows, a touch goes back.
using UnityEngine;

public static partial class Scenes {
	const float ENDING_LEAF_TIME = 10f;		// 葉が降る時間
	const float ENDING_END_TIME = 5f;		// 終わりのアニメーションの長さ

	[Scene( "Ending00_Main" )]
	static void Ending00_Main() { ending( "ending00" ); }

	[Scene( "Ending01_Main" )]
	static void Ending01_Main() { ending( "ending01" ); }

	static void ending( string kind ) {
		Build.common();
		// kind prefixes every name: ending("ending00") uses the sprites "ending00_bg" and
		// "ending00_end" and the clip "ending00_End".
		Build.draw( Build.obj( "BG", null, 0, 0, 300 ), kind + "_bg" );

		// 終わりのアニメーション: 長さの後に flgOn が立つ
		GameObject end = Build.obj( "clsAnimeFlg_End" );
		Build.draw( end, kind + "_end" );
		Animator anim = Build.add<Animator>( end );
		// The clip plays when the object is enabled and sets CMN_AnimatorFlag.flgOn to true after
		// ENDING_END_TIME, which is 5 seconds.
		Build.clipSets( anim, kind + "_End", ENDING_END_TIME, "CMN_AnimatorFlag", "flgOn", true ).onEnable = true;
		CMN_AnimatorFlag flag = Build.add<CMN_AnimatorFlag>( end );

		ED_SceneManager manager = Build.add<ED_SceneManager>( "SceneManager" );
		// A full-screen touch area (7.2 by 11.84) with no sprite.
		manager._btnScreen = Build.touch( "btnScreen", null, 0, 0, 7.2f, 11.84f );
		manager._clsAnimeFlg_End = flag;
		manager._pfLeafRed = leaf( "pfLeafRed" );
		manager._pfLeafGreen = leaf( "pfLeafGreen" );
		manager._pfLeafBlue = leaf( "pfLeafBlue" );
		manager._pfLeafYellow = leaf( "pfLeafYellow" );
		manager._pfLeafLightBlue = leaf( "pfLeafLightBlue" );
		manager._pfLeafPink = leaf( "pfLeafPink" );
		manager._pfLeafWhite = leaf( "pfLeafWhite" );
		manager._leafEndTime = ENDING_LEAF_TIME;
	}

	static GameObject leaf( string name ) {
		GameObject pf = Build.prefab( name );
		// z 200 places the leaves between the background at z 300 and the objects at z 0.
		pf.transform.position = new Vector3( 0, 6.2f, 200 );		// 画面の上
		// The colour part of the prefab name becomes the sprite name: "pfLeafLightBlue" gives
		// "LightBlue", which gives "ed_leaf_lightblue".
		Build.draw( pf, "ed_leaf_" + name.Substring( "pfLeaf".Length ).ToLower() );
		Build.add<ED_Leaf>( pf );
		return pf;
	}
}
