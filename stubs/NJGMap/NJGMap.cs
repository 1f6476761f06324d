// Stand-in for the NJG MiniMap library: the map keeps its bounds and the world map its visibility, and both log what they would draw.
using UnityEngine;

namespace NJG
{
	public class UIWorldMapBase : MonoBehaviour
	{
		public void Show()
		{
			Debug.Log("NJGMap > world map shown");
		}

		public void Hide()
		{
			Debug.Log("NJGMap > world map hidden");
		}

		public void ResetPanning() { Debug.Log("NJGMap > world map panning reset"); }
	}
}

public class NJGMap : MonoBehaviour
{
	public bool setBoundsManually;
	public Vector3 manualBounds;
	public Vector3 manualBoundsMin;
	public bool generateMapTexture;
	public Bounds bounds;

	NJG.UIWorldMapBase mWorldMap;

	/// <summary>The world map under this object (one is added when there is none).</summary>
	public NJG.UIWorldMapBase worldMap
	{
		get
		{
			if (mWorldMap == null) mWorldMap = GetComponentInChildren<NJG.UIWorldMapBase>();
			if (mWorldMap == null) mWorldMap = gameObject.AddComponent<NJG.UIWorldMapBase>();
			return mWorldMap;
		}
	}

	public void UpdateBounds()
	{
		if (setBoundsManually) bounds = new Bounds(manualBoundsMin + manualBounds * 0.5f, manualBounds);
		Debug.Log("NJGMap > bounds " + bounds.min + " - " + bounds.max);
	}

	public void GenerateMap()
	{
		if (generateMapTexture) Debug.Log("NJGMap > map texture generated for " + bounds.size);
	}
}

public class NJGMapItem : MonoBehaviour
{
	public int type;
}
