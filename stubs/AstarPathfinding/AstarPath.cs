// Stand-in for the A* Pathfinding library: the scene's pathfinder, holding its graphs and scanning them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour {
	public static AstarPath active;
	public AstarData astarData = new AstarData();
	public NavGraph[] graphs { get { return astarData.graphs; } }

	void Awake() { active = this; }

	void OnDestroy() { if (active == this) active = null; }

	public void Scan() {
		foreach (var g in graphs) if (g != null) g.Scan();
	}
}

namespace Pathfinding {
	public class AstarData {
		public NavGraph[] graphs = new NavGraph[0];

		/// <summary>Fills the first empty slot (left by RemoveGraph) or appends, so other graphs keep their index.</summary>
		public NavGraph AddGraph(Type type) {
			var g = (NavGraph)Activator.CreateInstance(type);
			int i = Array.IndexOf(graphs, null);
			if (i < 0) { i = graphs.Length; Array.Resize(ref graphs, i + 1); }
			graphs[i] = g;
			return g;
		}

		public bool RemoveGraph(NavGraph graph) {
			int i = Array.IndexOf(graphs, graph);
			if (i < 0) return false;
			graphs[i] = null;
			return true;
		}
	}

	public abstract class NavGraph {
		public virtual void Scan() {}
		public abstract NNInfo GetNearest(Vector3 position, NNConstraint constraint);
	}

	public class GraphNode {
		public bool Walkable { get; set; }
		public Vector3 position;
		internal int x, z;
	}

	public struct NNInfo {
		public GraphNode node;
		public Vector3 clampedPosition;
	}

	/// <summary>The grid's GetNearest answers the node under the point, walkable or not; the Seeker picks walkable nodes itself.</summary>
	public class NNConstraint {
		public static NNConstraint Default { get { return new NNConstraint(); } }
	}

	public class Path {
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
	}

	public struct Progress {}

	public struct GraphHitInfo {}

	public class GraphUpdateObject {}
}
