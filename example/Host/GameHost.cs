using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part as a player application plays it: the levels, the platform, the frame loop and the taps.
/// Commands: wait SECONDS, click NAME, key NAME, keyup NAME, screen, quit. Tests call the same methods.
/// </summary>
public static class GameHost
{
	/// <summary>Ends a game that runs (see Stop), clears the engine, registers the levels, runs as an iPhone,
	/// loads level 0 and runs one frame.</summary>
	public static void Start()
	{
		Stop();
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		Application.LoadLevel(0);
		EngineHost.Step();
	}

	/// <summary>Ends the running game as quitting the application does: every object is destroyed (OnDisable,
	/// OnDestroy), and the static events of the game's code are emptied, as in a new process.</summary>
	static void Stop()
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) UnityEngine.Object.Destroy(t.gameObject);
		EngineHost.Step();
		// as a new process would: no static event of the game's code still calls into the old objects
		foreach (Type type in typeof(GameRoot).Assembly.GetTypes())
			if (!type.ContainsGenericParameters)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
	}

	/// <summary>Plays one command line; false on quit.</summary>
	public static bool Execute(string line)
	{
		string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "": return true;
			case "quit": return false;
			case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "click": Click(arg); break;
			case "key": EngineHost.SetKey(arg, true); break;
			case "keyup": EngineHost.SetKey(arg, false); break;
			case "screen": Console.Write(Screen()); break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
		return true;
	}

	/// <summary>The active scene object of that name, or null.</summary>
	public static GameObject Find(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
		return null;
	}

	/// <summary>A tap as NGUI's UICamera makes it: OnClick to every behaviour of the object, unless its collider is off
	/// (a disabled button). False when nothing took the tap.</summary>
	public static bool Click(string name)
	{
		GameObject go = Find(name);
		if (go == null || (go.collider != null && !go.collider.enabled))
		{
			Console.WriteLine("click: " + name + (go == null ? " is not shown" : " is disabled"));
			return false;
		}
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Each active, enabled label as "name: text" (line breaks as " / "), then "[panel] name" per active panel,
	/// then "[gui] text" per GUI.Label of the last frame's OnGUI.</summary>
	public static string Screen()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (l.enabled && l.gameObject.activeInHierarchy)
				sb.Append(l.name).Append(": ").Append(l.text.TrimEnd('\n').Replace("\n", " / ")).Append('\n');
		foreach (UIPanel p in UnityEngine.Object.FindObjectsOfType<UIPanel>())
			if (p.gameObject.activeInHierarchy)
				sb.Append("[panel] ").Append(p.name).Append('\n');
		foreach (string text in EngineHost.guiTexts)
			sb.Append("[gui] ").Append(text.Replace("\n", " / ")).Append('\n');
		return sb.ToString();
	}
}
