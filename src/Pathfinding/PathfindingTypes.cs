/*
 * Pathfinding contracts: global delegates and enums for paths, graphs, scans, heuristics and
 * logging, then Pathfinding-namespace interfaces for funnel corridors, navmesh node walking, line
 * casts and graph updates, plus a pooling hook in Pathfinding.Util. Only types are declared here;
 * no behaviour lives in them.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ConnectionType {
	Connection = 0,
	ModifyNode = 1,
}

/// <summary>
/// Given a path and the current position, returns an array of target points.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);

public enum GraphDebugMode {
	Areas = 0,
	G = 1,
	H = 2,
	F = 3,
	Penalty = 4,
	Connections = 5,
	Tags = 6,
}

public enum GraphUpdateThreading {
	UnityThread = 0,
	SeparateThread = 1,
	SeparateAndUnityInit = 2,
}

public enum Heuristic {
	Manhattan = 0,
	DiagonalManhattan = 1,
	Euclidean = 2,
	None = 3,
}

public delegate void NodeDelegate(Pathfinding.GraphNode node);

public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);

public delegate void OnPathDelegate(Pathfinding.Path p);

public delegate void OnScanDelegate(AstarPath script);

public delegate void OnScanStatus(Pathfinding.Progress progress);

public delegate void OnVoidDelegate();

public enum PathCompleteState {
	NotCalculated = 0,
	Error = 1,
	Complete = 2,
	Partial = 3,
}

public enum PathLog {
	None = 0,
	Normal = 1,
	Heavy = 2,
	InGame = 3,
	OnlyErrors = 4,
}

/// <summary>
/// Values rise from Created to Returned in declaration order, so a numeric comparison between two
/// states follows that order.
/// </summary>
public enum PathState {
	Created = 0,
	PathQueue = 1,
	Processing = 2,
	ReturnQueue = 3,
	Returned = 4,
}

namespace Pathfinding {
	public enum ColliderType {
		Sphere = 0,
		Capsule = 1,
		Ray = 2,
	}

	public delegate void GraphNodeDelegate(GraphNode node);

	public delegate bool GraphNodeDelegateCancelable(GraphNode node);

	public enum HeuristicOptimizationMode {
		None = 0,
		Random = 1,
		RandomSpreadOut = 2,
		Custom = 3,
	}

	public interface IFunnelGraph {
		void BuildFunnelCorridor(List<GraphNode> path, int sIndex, int eIndex, List<Vector3> left, List<Vector3> right);
		void AddPortal(GraphNode n1, GraphNode n2, List<Vector3> left, List<Vector3> right);
	}

	public interface INavmesh {
		void GetNodes(GraphNodeDelegateCancelable del);
	}

	public interface IRaycastableGraph {
		/// <summary>
		/// The overloads add, in turn, a hint node, an out GraphHitInfo and a trace list of nodes;
		/// each returns bool.
		/// </summary>
		bool Linecast(Vector3 start, Vector3 end);
		bool Linecast(Vector3 start, Vector3 end, GraphNode hint);
		bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	public interface IUpdatableGraph {
		void UpdateArea(GraphUpdateObject o);
		void UpdateAreaInit(GraphUpdateObject o);
		/// <summary>
		/// Returns a GraphUpdateThreading value for a given update object.
		/// </summary>
		GraphUpdateThreading CanUpdateAsync(GraphUpdateObject o);
	}

	/// <summary>
	/// Values are 0 and 1, not the neighbour counts, so casting to int yields neither four nor
	/// eight.
	/// </summary>
	public enum NumNeighbours {
		Four = 0,
		Eight = 1,
	}

	public enum RayDirection {
		Up = 0,
		Down = 1,
		Both = 2,
	}
}

namespace Pathfinding.Util {
	public interface IAstarPooledObject {
		void OnEnterPool();
	}
}
