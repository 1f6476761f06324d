/*
 * On start, creates a UI marker for this object's ScoringObject and sets a map item's type to 4,
 * adding the item first if there is none. The marker is removed on disable.
 */
using UnityEngine;

[RequireComponent(typeof(ScoringObject))]
public class MarkObject : MonoBehaviour 
{
	void Start()
	{
		GameRoot.UI.CreateMarkerFor(GetComponent<ScoringObject>());

		NJGMapItem item = gameObject.GetComponent<NJGMapItem>();
		if(item == null)
		{
			item = gameObject.AddComponent<NJGMapItem>();
		}
		item.type = 4;
	}

	void OnDisable()
	{
		if(GameRoot.instance != null)
		{
			GameRoot.UI.DestroyMarkerFor(GetComponent<ScoringObject>());
		}
	}
}
