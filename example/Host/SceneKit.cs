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
	public static GameObject Prefab(string name)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		prefabs.Add(go);
		return go;
	}

	/// <summary>An NGUI root, placed far below the world so its buttons' colliders stay out of the game's physics.</summary>
	public static UIRoot UI(string name)
	{
		GameObject go = Obj(name, null, new Vector3(0, -10000, 0));
		go.layer = UILayer;
		return go.Add<UIRoot>();
	}

	public const int UILayer = 5;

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

	/// <summary>The label shows a component's property through the game's BindLabelValue.</summary>
	public static UILabel Bind(UILabel label, Component source, string property, string format = "{0}")
	{
		label.gameObject.Add<BindLabelValue>(b => { b.source = new PropertyReference(source, property); b.textFormat = format; });
		return label;
	}

	/// <summary>A UIButton whose onClick calls the given methods in order (as wired in the NGUI inspector), with a collider
	/// for taps and, given a caption, a label named NAME + "Label".</summary>
	public static UIButton Button(string name, GameObject parent, string caption = null, params EventDelegate.Callback[] onClick)
	{
		UIButton b = Tap(Obj(name, parent)).Add<UIButton>();
		foreach (EventDelegate.Callback c in onClick) b.onClick.Add(new EventDelegate(c));
		if (caption != null) Label(name + "Label", b.gameObject, caption);
		return b;
	}

	/// <summary>A tappable object whose own script reacts (OnClick); a [RequireComponent] UIButton comes with it.</summary>
	public static T Clickable<T>(string name, GameObject parent, Action<T> set = null, string caption = null) where T : Component
	{
		T c = Tap(Obj(name, parent)).Add(set);
		if (caption != null) Label(name + "Label", c.gameObject, caption);
		return c;
	}

	/// <summary>Three star labels NAME1..NAME3.</summary>
	public static GameObject[] Stars(GameObject parent, string name)
	{
		return new GameObject[] { Label(name + "1", parent, "*").gameObject, Label(name + "2", parent, "*").gameObject, Label(name + "3", parent, "*").gameObject };
	}

	/// <summary>The collider NGUI's camera hits; a disabled UIButton turns it off, so taps miss.</summary>
	public static GameObject Tap(GameObject go)
	{
		go.Box(new Vector3(1, 1, 0.1f), true);
		go.layer = UILayer;
		return go;
	}

	public static UIPanel Panel(string name, GameObject parent)
	{
		return Comp<UIPanel>(name, parent);
	}

	/// <summary>A renderer with its own blank material.</summary>
	public static Renderer Mesh(GameObject go, string material)
	{
		return go.Add<MeshRenderer>(r => r.sharedMaterial = Mat(material));
	}

	/// <summary>A position tween of show/hide group 0; onFinished is called when it ends.</summary>
	public static TweenPosition Tween(GameObject go, float duration, EventDelegate.Callback onFinished = null)
	{
		TweenPosition t = go.AddComponent<TweenPosition>();
		t.duration = duration;
		t.enabled = false;
		if (onFinished != null) t.AddOnFinished(onFinished);
		return t;
	}

	/// <summary>A blank audio clip of the given length.</summary>
	public static AudioClip Clip(string name, float seconds = 1f)
	{
		return AudioClip.Create(name, seconds);
	}

	public static AudioClip[] Clips(string name, int count, float seconds = 1f)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + i, seconds);
		return clips;
	}

	public static Material Mat(string name)
	{
		return new Material { name = name };
	}

	public static Texture2D Tex(string name)
	{
		return new Texture2D(2, 2) { name = name };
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
