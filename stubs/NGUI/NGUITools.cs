// Stand-in for the NGUI library: EventDelegate, PropertyReference and the NGUITools helpers.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Kept as a target and method name when the callback is a behaviour's method (as NGUI serializes it), so
/// a copied prefab calls its own copy of the target.</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCall;

	public EventDelegate(Callback call)
	{
		mCall = call;
		mTarget = call == null ? null : call.Target as MonoBehaviour;
		if (mTarget != null) mMethodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public bool Execute()
	{
		for (System.Type t = mTarget != null ? mTarget.GetType() : null; mCall == null && t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null) mCall = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, m);
		}
		if (mCall == null) return false;
		mCall();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) list[i].Execute();
	}
}

[System.Serializable]
public class PropertyReference
{
	public Component target;
	public string name;

	public PropertyReference(Component target, string name) { this.target = target; this.name = name; }

	/// <summary>The value of the target's property or field of that name (null when there is none).</summary>
	public object Get()
	{
		if (target == null) return null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		PropertyInfo p = target.GetType().GetProperty(name, flags);
		if (p != null) return p.GetValue(target, null);
		FieldInfo f = target.GetType().GetField(name, flags);
		return f != null ? f.GetValue(target) : null;
	}
}

public static class NGUITools
{
	/// <summary>An instance of the prefab under the parent, at its origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj != null) Object.Destroy(obj);
	}

	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		return null;
	}
}
