// Scene registry: each method marked [Scene] builds the scene of that name.
using System;
using System.Reflection;
using UnityEngine;

[AttributeUsage( AttributeTargets.Method )]
public sealed class SceneAttribute : Attribute {
	public readonly string name;
	public SceneAttribute( string name ) { this.name = name; }
}

public static partial class Scenes {
	public static void register() {
		foreach( MethodInfo m in typeof( Scenes ).GetMethods( BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic ) ) {
			SceneAttribute a = m.GetCustomAttribute<SceneAttribute>();
			// The dictionary is keyed by the attribute's name, so a repeated name keeps the last
			// method found. CreateDelegate throws unless the method is static, void and
			// parameterless.
			if( a != null ) { Engine.scenes[a.name] = (Action)m.CreateDelegate( typeof( Action ) ); }
		}
	}

	// 読み込み中の画面: CMN_Loading が次のシーンへ
	static void loading( string next ) {
		Build.common();
		// The next scene's name is handed to CMN_Loading after the common objects are built.
		Build.add<CMN_Loading>( "Loading" )._nextSceneName = next;
	}
}
