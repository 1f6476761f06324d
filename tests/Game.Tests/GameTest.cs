using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from the host's scenes with fresh prefs in a temporary file and keeps the game's log.
/// Tests drive it with the host's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Console.SetOut(log);
		EngineHost.prefsPath = prefs;
		UnityEngine.Random.seed = 1;   // the same spawns and picks every run
		GameHost.Start();
	}

	/// <summary>Plays the commands and returns what the game logged meanwhile.</summary>
	protected string Do(params string[] commands)
	{
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands) GameHost.Execute(command);
		return log.ToString().Substring(from);
	}

	/// <summary>Quits as the player would and starts the program again on the same prefs.</summary>
	protected void Restart()
	{
		EngineHost.Quit();
		GameHost.Start();
	}

	/// <summary>A Fire tap on the ammo box in front of the start, then Fire up for a frame: the next press attacks.</summary>
	protected string Act() { return Do("key Fire1", "wait 0.05", "keyup Fire1", "wait 0.1"); }

	protected static string Screen() { return GameHost.Screen(); }

	/// <summary>From the title screen to mission 1 of the island, up to its start button.</summary>
	protected const string ToStart = "wait 1|click PlayButton|wait 1|click Mission1Button|wait 1|click StartMissionButton";

	/// <summary>Mission01 from the title screen up to play, the first task's hint closed. The player stands at (0, 1, 0) facing +z.</summary>
	protected string StartMission() { return Do((ToStart + "|wait 6|click HintCloseButton|wait 1").Split('|')); }

	public void Dispose()
	{
		Console.SetOut(stdout);
		EngineHost.Reset();
		if (File.Exists(prefs)) File.Delete(prefs);
	}
}
