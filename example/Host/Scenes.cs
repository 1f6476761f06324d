using UnityEngine;

/// <summary>The game's levels as builders, in the build settings' order (Config: 1 menu, 2 game, 4 world).</summary>
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterLevel(0, BootScene.Build);
		EngineHost.RegisterLevel(Config.MenuLevelIndex, MenuScene.Build);
		EngineHost.RegisterLevel(Config.GameLevelIndex, GameScene.Build);
		EngineHost.RegisterLevel(Config.GameLevelIndexMapDefault, WorldScene.Build);
	}
}
