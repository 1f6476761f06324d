// Stand-in for the iTween library: ValueTo, MoveTo (to a position or along a path), RotateTo and Stop, run by an iTween component on the target in Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeOutExpo }

	enum Kind { Value, Move, Rotate }

	Kind kind;
	Hashtable args;
	float time = 1f, elapsed, from, to;
	EaseType ease = EaseType.easeOutExpo;
	bool loop, orient;
	Vector3[] points;
	float[] lengths;
	Quaternion startRot, endRot;

	/// <summary>Name/value pairs; names are matched case-insensitively.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time)); }

	/// <summary>Stops every tween running on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	void End()
	{
		enabled = false;
		Destroy(this);
	}

	// A new move or rotation replaces the one running on the object.
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.enabled && old.kind == kind && kind != Kind.Value) old.End();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.Init();
	}

	void Init()
	{
		if (args.Contains("time")) time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("easetype")) ease = (EaseType)args["easetype"];
		loop = args.Contains("looptype") && args["looptype"].ToString().ToLowerInvariant() == "loop";
		orient = args.Contains("orienttopath") && (bool)args["orienttopath"];
		if (kind == Kind.Value)
		{
			from = System.Convert.ToSingle(args["from"]);
			to = System.Convert.ToSingle(args["to"]);
		}
		else if (kind == Kind.Rotate)
		{
			startRot = transform.rotation;
			endRot = Quaternion.Euler((Vector3)args["rotation"]);
		}
		else
		{
			// A path starts from where the object is now, as iTween's "movetopath" does by default.
			List<Vector3> p = new List<Vector3> { transform.position };
			if (args["path"] is Vector3[]) p.AddRange((Vector3[])args["path"]);
			else p.Add((Vector3)args["position"]);
			points = p.ToArray();
			lengths = new float[points.Length];
			for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float pct = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Ease(ease, pct));
		if (pct < 1f) return;
		if (loop) { elapsed = 0f; return; }
		End();
	}

	void Apply(float e)
	{
		// iTween sends its callbacks by name (SendMessage) to the tweened object.
		if (kind == Kind.Value) { gameObject.SendMessage((string)args["onupdate"], from + (to - from) * e, SendMessageOptions.DontRequireReceiver); return; }
		if (kind == Kind.Rotate) { transform.rotation = Quaternion.Slerp(startRot, endRot, e); return; }
		float d = e * lengths[lengths.Length - 1];
		int i = 1;
		while (i < points.Length - 1 && lengths[i] < d) i++;
		float seg = lengths[i] - lengths[i - 1];
		Vector3 pos = seg > 0f ? points[i - 1] + (points[i] - points[i - 1]) * ((d - lengths[i - 1]) / seg) : points[i];
		Vector3 step = pos - transform.position;
		if (orient && step.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(step);
		transform.position = pos;
	}

	static float Ease(EaseType type, float t)
	{
		if (t >= 1f) return t;
		if (type == EaseType.easeInSine) return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		return 1f - Mathf.Pow(2f, -10f * t);   // easeOutExpo
	}
}

public class iTweenPath : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();

	public int nodeCount { get { return nodes.Count; } }
}
