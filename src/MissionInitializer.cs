/*
 * Prepares the mission area at start. It replaces the first A* graph with a circular grid graph
 * sized to the mission marker's spawn radius, then scans it. It also listens for activation of
 * each bound task and shows or hides that task's objects. GetMissionBounds reports a cube of the
 * same extent around this object.
 */
using UnityEngine;
using Pathfinding;

public class MissionInitializer : MonoBehaviour {

	public MissionMarkerLink marker;
	
	public LayerMask obstacleLayers;
	public LayerMask terrainLayers;
	
	public Transform spawnPoint;
	
	public Transform cameraStart;
	
	public string spawnPointName;
	
	public AnimationClip previewAnimation;
	
	public CinemaDirector.Cutscene introCutscene;
	public CinemaDirector.Cutscene outroCutscene;
	
	public GameObject[] hideObjectsOutro;
	
	[System.Serializable]
	public class BindToTask {
		public Task task;
		public GameObject[] showObjects;
		public GameObject[] hideObjects;
	}
	
	public BindToTask[] taskObjects;
	
	void Start () {
	
		if (marker==null) marker = GetComponent<MissionMarkerLink>();
		var active = AstarPath.active;
		// Only the first existing graph is removed before PrepareScan adds the new one.
		if (active.graphs.Length > 0) active.astarData.RemoveGraph(active.graphs[0]);
		PrepareScan();
		
		
	}
	
	void OnEnable() {
		foreach (var to in taskObjects) {
			to.task.onTaskActivated+=HandleonTaskActivated;
		}
	}

	void HandleonTaskActivated (Task task)
	{
		// Only the first entry for the task is applied, and null objects in its lists are skipped.
		var to = System.Array.Find(taskObjects, (match)=>match.task == task);
		if (to!=null) {
			System.Array.ForEach(to.showObjects, (obj) => {
				if (obj!=null) obj.SetActive(true);
			});
			System.Array.ForEach(to.hideObjects, (obj) => {
				if (obj!=null) obj.SetActive(false);
			});
		}
	}
	
	void OnDisable() {
		foreach (var to in taskObjects) {
			to.task.onTaskActivated-=HandleonTaskActivated;
		}
	}
	
	void PrepareScan() {
		
		
		var active = AstarPath.active;
		
		
		var gridCenter = marker.transform.position;
        // The grid is centred under the marker at height 0; node heights come from the height
        // raycast.
        gridCenter.y = 0;
        // Create a new grid
        var gg = (GridGraph)active.astarData.AddGraph(typeof(CircleGridGraph));
		gg.nodeSize = 2;
        gg.center = gridCenter;
        // Nodes per side: a spawn radius of 25 with 2-unit nodes gives floor(50/2) = 25 nodes,
        // covering 50 units.
        gg.width = gg.depth = Mathf.FloorToInt(marker.spawnRadius*2f/gg.nodeSize);
        gg.cutCorners = true;
        gg.UpdateSizeFromWidthDepth();
		
        
		// Heights come from rays cast down from 150 onto terrainLayers, and a capsule 1 wide and 2
		// tall tested against obstacleLayers marks blocked nodes.
		gg.collision.heightCheck = true;
		gg.collision.heightMask = terrainLayers;
		gg.collision.fromHeight = 150;
        gg.collision.collisionCheck = true;
        gg.collision.type = ColliderType.Capsule;
        gg.collision.diameter = 1;
        gg.collision.height = 2;
        gg.collision.thickRaycast = true;
        gg.collision.thickRaycastDiameter = 1;
        gg.collision.mask = obstacleLayers;
		
        gg.maxClimb = 0.8f;
        gg.maxSlope = 30;
        gg.penaltyAngle = true;
        gg.penaltyAngleFactor = 100;
        gg.cutCorners = true;
		
        active.Scan();
		
		
		
	}
	
	public Bounds GetMissionBounds() {
		
		return new Bounds(transform.position, Vector3.one*marker.spawnRadius*2f);
		
	}
	
}
