/*
 * Maintains a bounded set of pooled agents around spawnCenter, which is the player unless one is
 * assigned, and places them on an A* navigation graph. Start resolves the center and the graph,
 * and disables the object if either cannot be found. Every checkFrequency seconds, Process may
 * call Spawn. Spawn picks a point, snaps it to the graph, runs obstacle and ground checks, and
 * then SpawnAt reuses a pooled object or instantiates a prefab. Despawn and the destroyed-object
 * handler both end in DespawnSingle, which deactivates the object, parents it to the spawner and
 * pushes it onto the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavAISpawner : MonoBehaviour {
	public GameObject[] zombiePrefab;
	public float checkFrequency = 1.0f;
	public int maxZombieAmount = 10;
	protected RangeAttribute spawnDistance;
	public float spawnDistanceMin = 40.0f;
	public float spawnDistanceMax = 60.0f;
	public float spawnProbability = 0.05f;
	public float despawnDistance = 70.0f;
	public float despawnProbability = 0.05f;
	public LayerMask spawnableLayers;
	public float despawnHeading = -0.2f;
	public float spawnHeading = 0.3f;

	float lastCheckTime;
	protected int spawnTotal;
	protected List<GameObject> zombies;	
	protected Stack<GameObject> pool;
	public bool manualSpawn;
	public Transform spawnCenter;
	public GameObject spawnEffect;
	public GameObject despawnEffect;
	//Graph which should be used for fetching nodes
	//This is an index for the AstarPath.graphs array
	public int graphIndex;	
	private Pathfinding.NavGraph linkedGraph;

	public bool raycastObstacles = true;
	public LayerMask obstacleLayers;
	public Vector3 spawnGroundOffset = Vector3.up;
	
	void Start()
	{
		// The min and max are captured once here, so later edits to spawnDistanceMin or
		// spawnDistanceMax do not change the distance range Spawn draws from.
		spawnDistance = new RangeAttribute(spawnDistanceMin, spawnDistanceMax);
		lastCheckTime = Time.time;
		zombies = new List<GameObject>();
		pool = new Stack<GameObject>();
		if(spawnCenter == null)
		{
			if(GameRoot.instance == null)
			{
				Debug.LogWarning("NavAISpawner > GameRoot not found, disable");
				gameObject.SetActive(false);
				return;
			}
			
			spawnCenter = GameRoot.Player;
		}
		
		if(linkedGraph == null)
		{
			if(graphIndex < 0 || graphIndex >= AstarPath.active.graphs.Length)
			{
				gameObject.SetActive(false);
				Debug.LogError("CarAI > can't find nav graph #" + graphIndex);
				return;
			}
			linkedGraph = AstarPath.active.graphs[graphIndex]; 
		}
	}
	
	void Update()
	{
		if(GameRoot.instance != null && GameRoot.Game.controlsLocked)
			return;
		
		if(manualSpawn)
			return;
		
		if((Time.time - lastCheckTime) > checkFrequency)
		{
			lastCheckTime = Time.time;
			Process();
		}
	}
	
	protected virtual void Process()
	{
		if(spawnTotal < maxZombieAmount)
		{
			if(Random.value < spawnProbability)
			{
				Spawn();
			}			
		}
		Despawn();
	}
	
	protected void Spawn()
	{
		if(spawnTotal >= maxZombieAmount || spawnHeading <= -1.0f)
			return;
		
		// span is half the angular window. For example, spawnHeading 0.3 gives a span of 117, so
		// the angle is drawn from 63 to 297 degrees, centred opposite spawnCenter's forward. At -1
		// the window would close, which the guard above rejects.
		float span = (spawnHeading + 1.0f) * 90.0f;
		Quaternion rot = Quaternion.AngleAxis(Random.Range(180.0f-span, 180.0f+span), Vector3.up);
		
		float distance = Random.Range(spawnDistance.min, spawnDistance.max);
		Vector3 sp = rot * spawnCenter.transform.forward * distance;
		sp += spawnCenter.position;
		
		Vector3 newPosition = Vector3.zero;
		// With a graph index, the point is replaced by the nearest position on the graph. If the
		// nearest node is unwalkable, this attempt is cancelled.
		if(graphIndex > -1)
		{
			Pathfinding.NNInfo np = linkedGraph.GetNearest(sp, Pathfinding.NNConstraint.Default);
			if(np.node.Walkable)
			{
				newPosition = np.clampedPosition;
			}
			else
			{
				return;
			}
		}
		else
		{
			newPosition = sp;
		}
		
		if(raycastObstacles)
		{
			Vector3 dir = (newPosition - spawnCenter.position).normalized;
			// The spawn continues only when an obstacle on obstacleLayers lies within
			// spawnDistanceMin along the direction to the candidate. An open line cancels the
			// attempt.
			if(!Physics.Raycast(spawnCenter.position + spawnGroundOffset, dir, spawnDistanceMin, obstacleLayers.value))
			{
				return;
			}
		}
		
		Ray r = new Ray(newPosition+Vector3.up*100.0f, Vector3.down);
		RaycastHit hit;
		if(Physics.Raycast(r, out hit, 1000.0f))
		{
			// The downward ray tests every layer. The agent spawns only if the first collider hit
			// belongs to spawnableLayers.
			if((spawnableLayers.value & (1 << hit.collider.gameObject.layer)) != 0)
			{
				SpawnAt(hit.point);
			}
		}
		
	}
	
	/// <summary>
	/// A pooled object keeps its previous prefab and rotation. Only newly instantiated agents get a
	/// random prefab and yaw.
	/// </summary>
	void SpawnAt(Vector3 position)
	{
		GameObject o;
		if(pool.Count > 0)
		{
			o = pool.Pop();
			o.transform.parent = null;
			o.transform.position = position;
			o.SetActive(true);
		}
		else
		{
			o = (GameObject) Object.Instantiate(zombiePrefab[Random.Range(0, zombiePrefab.Length)], position, Quaternion.AngleAxis(Random.Range(0.0f, 360.0f), Vector3.up));
		}
		
		DestroyableObject dest = o.GetComponent<DestroyableObject>();
		if(dest != null)
			dest.onObjectDestroyed += HandleonObjectDestroyed;
		zombies.Add(o);
		if(spawnEffect != null)
			Object.Instantiate(spawnEffect, position, Quaternion.identity);
		++spawnTotal;
	}

	void HandleonObjectDestroyed (DestroyableObject obj, GameObject source)
	{
		DespawnSingle(obj.gameObject);
	}
	
	void Despawn()
	{
		Vector3 center = spawnCenter.position;
		List<GameObject> scheduledGO = new List<GameObject>();
		for(int i=0; i<spawnTotal; ++i)
		{
			GameObject zombie = zombies[i];
			// Entries that are already inactive are despawned without the random roll.
			if(!zombie.activeSelf)
			{
				scheduledGO.Add(zombie);
				continue;
			}
			float heading = Vector3.Dot((zombie.transform.position - spawnCenter.position).normalized, spawnCenter.forward);
			float distance = Vector3.Distance(center, zombie.transform.position);
			if(Random.value < despawnProbability)
			{
				// On a despawnProbability roll, an agent is removed in either of two cases. It is
				// beyond despawnDistance, or it is at least spawnDistanceMin away and its heading
				// is at or below despawnHeading. The default of -0.2 means slightly behind the
				// center.
				if(distance >= despawnDistance || (heading <= despawnHeading && distance >= spawnDistanceMin))
				{
					scheduledGO.Add(zombie);
				}
			}
		}
		
		for(int i = 0; i < scheduledGO.Count; ++i)
		{
			DespawnSingle(scheduledGO[i]);
		}
			
	}
	
	protected void DespawnSingle(GameObject zombie)
	{
		zombies.Remove(zombie);
		if(despawnEffect != null)
			Object.Instantiate(despawnEffect, zombie.transform.position + Vector3.up, Quaternion.identity);
		--spawnTotal;
		
		DestroyableObject dest = zombie.GetComponent<DestroyableObject>();
		if(dest != null)
			dest.onObjectDestroyed -= HandleonObjectDestroyed;
		
		// The agent is deactivated and kept under the spawner rather than destroyed, so SpawnAt
		// can pop it and reuse it.
		zombie.gameObject.SetActive(false);
		zombie.transform.parent = transform;
		pool.Push(zombie);
	}
}
