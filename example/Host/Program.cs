using System;
using UnityEngine;

/// <summary>Starts the game as Unity would, then plays one host command per input line (see GameHost).</summary>
public static class Program
{
	public static void Main()
	{
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null && GameHost.Execute(line)) { }
		EngineHost.Quit();
	}
}
