// Stand-in for the A* Pathfinding library: the component that asks for a path and hands it to a callback.
using UnityEngine;

namespace Pathfinding {
	public class Seeker : MonoBehaviour {
		Path pending;
		Vector3 pendingStart, pendingEnd;
		OnPathDelegate pendingCallback;

		/// <summary>
		/// Asks for a path from start to end; the callback gets it in this component's next Update (a newer
		/// request replaces one not yet answered). The search runs on the grid graph of AstarPath.active whose
		/// walkable node is nearest to start, from that node to the walkable node nearest to end. vectorPath runs
		/// from start through the nodes between to end (to the last node's position when end's own node is
		/// unwalkable); error is true, with an empty vectorPath, when there is no way.
		/// </summary>
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) {
			pending = new Path();
			pendingStart = start;
			pendingEnd = end;
			pendingCallback = callback;
			return pending;
		}

		void Update() {
			if (pending == null) return;
			Path p = pending;
			OnPathDelegate callback = pendingCallback;
			pending = null;
			pendingCallback = null;
			Search(p, pendingStart, pendingEnd);
			if (callback != null) callback(p);
		}

		static void Search(Path p, Vector3 start, Vector3 end) {
			GridGraph graph = null;
			GraphNode from = null;
			if (AstarPath.active != null) foreach (var g in AstarPath.active.graphs) {
				var grid = g as GridGraph;
				var n = grid == null ? null : grid.NearestWalkable(start);
				if (n != null && (from == null || (n.position - start).sqrMagnitude < (from.position - start).sqrMagnitude)) { graph = grid; from = n; }
			}
			var nodes = graph == null ? null : graph.FindPath(from, graph.NearestWalkable(end));
			p.error = nodes == null;
			if (p.error) return;
			p.vectorPath.Add(start);
			for (int i = 1; i < nodes.Count - 1; i++) p.vectorPath.Add(nodes[i].position);
			p.vectorPath.Add(graph.GetNearest(end, NNConstraint.Default).node == nodes[nodes.Count - 1] ? end : nodes[nodes.Count - 1].position);
		}
	}
}
