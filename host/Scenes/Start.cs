// The start of the game: splash, then on to the title.
using UnityEngine;

public static partial class Scenes {
	[Scene( "Splash" )]
	static void Splash() {
		Build.common();
		GameObject logo = Build.obj( "Splash" );
		Build.draw( logo, "splash_logo" );
		Build.add<CMN_Splash>( logo )._nextSceneName = "Title_Load";
	}

	[Scene( "Title_Load" )]
	static void Title_Load() { loading( "Title_Main" ); }

	[Scene( "Menu_Load" )]
	static void Menu_Load() {
		Build.common();
		Build.add<Menu_Loading>( "Loading" );
	}
}
