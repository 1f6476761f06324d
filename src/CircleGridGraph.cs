using Pathfinding;
using UnityEngine;

/// <summary>
/// The nav grid of a mission's round area (MissionInitializer): nodes outside the circle inscribed
/// in its width × depth are unwalkable.
/// </summary>
public class CircleGridGraph : GridGraph {

	protected override bool IsNodeWalkable (int x, int z, Vector3 position, bool walkable) {
		// Node centres measured from the grid's centre, in nodes.
		float dx = x + 0.5f - width * 0.5f;
		float dz = z + 0.5f - depth * 0.5f;
		float r = Mathf.Min(width, depth) * 0.5f;
		return walkable && dx * dx + dz * dz <= r * r;
	}
}
