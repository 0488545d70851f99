// Starts the host's player for a test: fresh engine, a temporary save file, stores and ads at
// their first answers; collects what the program prints.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Every start resets shared static state (the save file variable, ad state, both store flags and
/// output), which is why the assembly turns off parallel test runs.
/// </summary>
public static class Play {
	/// <summary>
	/// Replaced on each start, so it only holds what the current player has printed.
	/// </summary>
	public static StringWriter output;

	public static Player start( string scene, Action<Player> beforeStart = null ) {
		// A new Guid names a new temporary save file, so no saved value carries over from an
		// earlier test.
		Environment.SetEnvironmentVariable( "PLAYERPREFS_FILE", Path.Combine( Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt" ) );
		Advertisement.reset();
		AndroidInAppPurchaseManager.storeFails = false;
		IOSInAppPurchaseManager.storeFails = false;
		output = new StringWriter();
		Player player = new Player( output );
		// Runs after the player exists but before its scene starts, which is where tests seed save
		// values.
		beforeStart?.Invoke( player );
		player.start( scene );
		return player;
	}

	public static int save( CMN_SaveData.SAVE_ID id ) { return CMN_SaveData.getData( id ); }

	public static bool active( Player p, string name ) {
		GameObject go = p.find( name );
		// find can return null when nothing matches the name, which counts as not active.
		return go != null && go.activeInHierarchy;
	}

	// 画面に出ている、名前（パスの末尾）の物の絵
	public static string sprite( Player p, string path ) {
		// After the first screen line, each line's first word is a path and its second a sprite;
		// the name matches a whole path or its last segment, and null comes back when nothing
		// matches.
		return p.screen().Skip( 1 ).Select( l => l.Split( ' ' ) )
			.Where( w => w[0] == path || w[0].EndsWith( "/" + path ) ).Select( w => w[1] ).FirstOrDefault();
	}

	// 画面に出ているスコアの数字（上の桁から、空の桁を除く）
	public static string digits( Player p, string score ) {
		// Digit sprites are ordered by path, descending, and joined with no separator; a digit
		// whose sprite is "null" adds nothing.
		return string.Concat( p.screen().Skip( 1 ).Select( l => l.Split( ' ' ) )
			.Where( w => w[0].Contains( score + "/digit" ) && w[1] != "null" )
			.OrderByDescending( w => w[0] ).Select( w => w[1] ) );
	}
}
