/*
 * At start, puts a UI marker and an added map item of type 4 on each active ScoringObject whose
 * objectType is listed in targetTypes. Disabling removes every marker through the UI, not only the
 * ones made here.
 */
using UnityEngine;

public class MarkTargets : MonoBehaviour 
{
	public ScoringObjectType[] targetTypes;

	// Use this for initialization
	void Start () 
	{
		ScoringObject[] objects = FindObjectsOfType<ScoringObject>();
		foreach(ScoringObject obj in objects)
		{
			if(obj.gameObject.activeSelf && System.Array.IndexOf(targetTypes, obj.objectType) != -1)
			{
				GameRoot.UI.CreateMarkerFor(obj);
				NJGMapItem item = obj.gameObject.AddComponent<NJGMapItem>();
				item.type = 4;
			}
		}
	}

	void OnDisable()
	{
		//remove mark from target.
		if(GameRoot.instance != null)
		{
			GameRoot.UI.DestroyAllMarkers();
		}
	}
}
