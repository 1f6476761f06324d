using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small builders the scene code uses in place of Unity's scene files: objects under a parent,
/// prefab assets, NGUI labels, buttons, panels and tweens, and blank placeholder assets.
/// A child made with Obj under a prefab (or a prefab's child) is itself part of that prefab.
/// </summary>
public static class SceneKit
{
	static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();

	static bool IsPrefab(GameObject go)
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
			if (prefabs.Contains(t.gameObject)) return true;
		return false;
	}

	/// <summary>A scene object (or a prefab part when the parent is one), at a local position.</summary>
	public static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default(Vector3))
	{
		GameObject go = IsPrefab(parent) ? EngineHost.CreatePrefab(name) : new GameObject(name);
		if (IsPrefab(parent)) prefabs.Add(go);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		return go;
	}

	/// <summary>A prefab asset: no lifecycle until Instantiate'd; children added with Obj belong to it.</summary>
	public static GameObject Prefab(string name, GameObject parent = null)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		prefabs.Add(go);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>Adds a component and lets the caller set its fields.</summary>
	public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>A new object carrying one component.</summary>
	public static T Comp<T>(string name, GameObject parent, Action<T> set = null) where T : Component
	{
		return Obj(name, parent).Add(set);
	}

	/// <summary>A switched-off object (as saved inactive in a scene).</summary>
	public static GameObject Off(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel l = Comp<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	/// <summary>A UIButton whose onClick calls the given method (as wired in the NGUI inspector), with a caption label.</summary>
	public static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick = null, string caption = null)
	{
		UIButton b = Comp<UIButton>(name, parent);
		if (onClick != null) b.onClick.Add(new EventDelegate(onClick));
		if (caption != null) Label("Label", b.gameObject, caption);
		return b;
	}

	/// <summary>An object that reacts to a tap through its own script's OnClick.</summary>
	public static T Clickable<T>(string name, GameObject parent, Action<T> set = null) where T : Component
	{
		return Comp<T>(name, parent, set);
	}

	public static UIPanel Panel(string name, GameObject parent)
	{
		return Comp<UIPanel>(name, parent);
	}

	/// <summary>A position tween of a show/hide group; onFinished is called when it ends.</summary>
	public static TweenPosition Tween(GameObject go, int group, float duration, float delay = 0f, EventDelegate.Callback onFinished = null)
	{
		TweenPosition t = go.AddComponent<TweenPosition>();
		t.tweenGroup = group;
		t.duration = duration;
		t.delay = delay;
		t.enabled = false;
		if (onFinished != null) t.AddOnFinished(onFinished);
		return t;
	}

	/// <summary>A blank audio clip of the given length.</summary>
	public static AudioClip Clip(string name, float seconds = 1f)
	{
		AudioClip c = AudioClip.Create(name, Mathf.RoundToInt(seconds * 44100), 1, 44100, false, false);
		c.name = name;
		return c;
	}

	public static AudioClip[] Clips(string name, int count, float seconds = 1f)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + i, seconds);
		return clips;
	}

	public static Material Mat(string name)
	{
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		return m;
	}

	public static Texture2D Tex(string name)
	{
		Texture2D t = new Texture2D(2, 2);
		t.name = name;
		return t;
	}

	/// <summary>A box collider (trigger or not) of the given size.</summary>
	public static BoxCollider Box(this GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}
}
