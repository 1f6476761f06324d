using Pathfinding;
using UnityEngine;

/// <summary>
/// Walks its object along paths that its Seeker finds on the nav graphs: CalculatePathToTarget asks
/// for one, Update follows it at speed, turning toward the next point.
/// </summary>
[RequireComponent(typeof(Seeker))]
public class AstarAI : MonoBehaviour {
	public float speed = 10;
	/// <summary>
	/// A point on the way counts as reached this close.
	/// </summary>
	public float nextWaypointDistance = 1;

	Seeker seeker;
	Path requested;
	Path path;
	int waypoint;

	/// <summary>
	/// True when no path is asked for or left to walk.
	/// </summary>
	public bool pathfindComplete {
		get { return requested == null && (path == null || waypoint >= path.vectorPath.Count); }
	}

	public void Start () {
		seeker = GetComponent<Seeker>();
	}

	public void CalculatePathToTarget (Vector3 targetPosition) {
		if (seeker == null) Start();
		path = null;
		requested = seeker.StartPath(transform.position, targetPosition, OnPathComplete);
	}

	void OnPathComplete (Path p) {
		// An answer to a request that was cleared or replaced is dropped.
		if (p != requested) return;
		requested = null;
		if (p.error) return;
		path = p;
		waypoint = 0;
	}

	public void ClearPath () {
		requested = null;
		path = null;
	}

	void Update () {
		if (path == null || waypoint >= path.vectorPath.Count) return;

		Vector3 next = path.vectorPath[waypoint];
		Vector3 heading = next - transform.position;
		heading.y = 0;
		if (heading.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(heading);

		transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
		// The last point is walked to the end.
		float reach = waypoint < path.vectorPath.Count - 1 ? nextWaypointDistance : 0.01f;
		if ((next - transform.position).sqrMagnitude <= reach * reach) waypoint++;
	}
}
