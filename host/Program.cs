// The program: starts the first scene (Splash, or the one named) and reads typed commands.
using System;

public static class Program {
	public static int Main( string[] args ) {
		Player player = new Player( Console.Out );
		player.start( args.Length > 0 ? args[0] : "Splash" );
		string line;
		while( ( line = Console.ReadLine() ) != null ) {
			if( !player.run( line ) ) { break; }
		}
		return 0;
	}
}
