// The title screen: a touch goes on to the tutorial the first time, else to the menu.
using UnityEngine;

public static partial class Scenes {
	[Scene( "Title_Main" )]
	static void Title_Main() {
		Build.common();
		Build.draw( Build.obj( "BG", null, 0, 0, 10 ), "title_bg" );
		Build.draw( Build.obj( "Logo", null, 0, 2.5f ), "title_logo" );
		Build.draw( Build.obj( "TouchStart", null, 0, -3.5f ), "title_touch_start" );
		Build.add<Title_SceneManager>( "SceneManager" )._btnScreen = Build.touch( "btnScreen", null, 0, 0, 7.2f, 11.84f );
	}

	[Scene( "Tutorial_Load" )]
	static void Tutorial_Load() { loading( "Tutorial_Main" ); }
}
