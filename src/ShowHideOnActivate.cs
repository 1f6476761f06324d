/*
 * Sets every object in gameObjects active or inactive, per show, each time the sibling
 * ScoringObject raises onObjectActivated, listening only while enabled.
 */
using UnityEngine;

[RequireComponent (typeof(ScoringObject))]
public class ShowHideOnActivate : MonoBehaviour {

	public GameObject[] gameObjects;
	public bool show = true;

	void OnEnable()
	{
		ScoringObject scoringObject = GetComponent<ScoringObject>();
		scoringObject.onObjectActivated += HandleonObjectActivated;

	}

	void HandleonObjectActivated (ScoringObject self)
	{
		foreach(GameObject gameObject in gameObjects)
		{
			gameObject.SetActive(show);
		}
	}

	void OnDisable()
	{
		ScoringObject scoringObject = GetComponent<ScoringObject>();
		// Unsubscribing here keeps re-enabling from adding a second handler.
		scoringObject.onObjectActivated-= HandleonObjectActivated;
	}
}
