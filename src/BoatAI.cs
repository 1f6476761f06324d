/*
 * Makes a boat roam its assigned A* navigation graph. Start resolves the graph by index and
 * requests a path to a random point, and each Update that finds the path finished requests
 * another. Hooking the DestroyableObject's destroyed event in OnEnable lets destruction clear the
 * path and deactivate the object.
 */
using System;
using Pathfinding;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(AstarAI))]
public class BoatAI : MonoBehaviour
{

	AstarAI astarAi;
	public int graphIndex;
	NavGraph linkedGraph;

	public float swimRange = 100;
	public float swimSpeed = 20;

	DestroyableObject destroyable;

	// Use this for initialization
	void Start ()
	{
		astarAi = GetComponent<AstarAI>();
		astarAi.Start();
		
		if (linkedGraph == null) {
			// An out-of-range index disables the boat and logs an error, returning before any path
			// is requested; a graph that is already set is kept.
			if (graphIndex < 0 || graphIndex >= AstarPath.active.graphs.Length) {
				gameObject.SetActive(false);
				Debug.LogError("BoatAI > can't find nav graph #" + graphIndex);
				return;
			}
			linkedGraph = AstarPath.active.graphs[graphIndex];
		}

		DoWander();
	}

	void OnEnable ()
	{
		destroyable = GetComponent<DestroyableObject>();
		if (destroyable != null) {
			destroyable.onObjectDestroyed += HandleonObjectDestroyed;
			destroyable.Resurrect();
		}
	}

	void HandleonObjectDestroyed (DestroyableObject obj, GameObject source)
	{
		DoDeath();
	}

	void OnDisable ()
	{
		if (destroyable != null) {
			destroyable.onObjectDestroyed -= HandleonObjectDestroyed;
		}
	}

	Vector3 GetNearestNodePosition (Vector3 targetPosition)
	{
		// Snaps a point to the nearest node position on the linked graph, so every target is
		// reachable on it.
		return linkedGraph.GetNearest(targetPosition, NNConstraint.Default).clampedPosition;
	}

	void DoWander ()
	{
		
		Vector3 targetPosition = GetRandomWalkPoint();
		
		astarAi.CalculatePathToTarget(targetPosition);

		astarAi.speed = swimSpeed;
	}
	
	void Update ()
	{
		if (astarAi.pathfindComplete) {
			// Each finished path at once triggers a new random target, so the boat keeps moving.
			DoWander();
		}
	}

	Vector3 GetRandomWalkPoint ()
	{
		
		float randomDegree = Random.Range(0, 360);
		
		// Assign new position
		Vector3 targetPos = transform.position + new Vector3(Mathf.Cos(randomDegree) * swimRange, 0, Mathf.Sin(randomDegree) * swimRange);
		
		targetPos = GetNearestNodePosition(targetPos);
		return targetPos;
		
	}

	/// <summary>
	/// Do the death state.
	/// </summary>
	void DoDeath()
	{
		astarAi.ClearPath();
		gameObject.SetActive(false);
	}
}
