/*
 * Keeps a bounded population of mobs around an activator transform, which is the player unless one
 * is assigned. Every checkFrequency seconds, while controls are unlocked and manualSpawn is off,
 * Process may spawn one mob on a ring around the activator. It then gives each tracked mob a
 * chance to despawn if it is far away. Spawn, DespawnSingle and the ScoringObject activation
 * handler keep spawnTotal and the mobs list in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class MobSpawner : MonoBehaviour 
{
	public GameObject[] mobPrefabs;
	public float checkFrequency = 1.0f;
	public int maxMobs = 10;
	public float spawnRadius;
	public float spawnDistanceMin = 40.0f;
	public float spawnDistanceMax = 60.0f;
	public float spawnProbability = 0.05f;
	public float despawnDistance = 100.0f;
	public float despawnProbability = 0.05f;
	public Transform activatorTransform;
	public LayerMask spawnableLayers;
		
	float lastCheckTime;
	protected int spawnTotal;
	protected List<GameObject> mobs;
	public bool manualSpawn;
	public GameObject spawnEffect;
	public GameObject despawnEffect;
	
	void Start()
	{
		lastCheckTime = Time.time;
		mobs = new List<GameObject>();
	}
	
	void Update()
	{
		if(GameRoot.instance != null && GameRoot.Game.controlsLocked)
			return;
		
		if(manualSpawn)
			return;
		
		if(activatorTransform == null)
			activatorTransform = GameRoot.Player;
		
		if((Time.time - lastCheckTime) > checkFrequency)
		{
			lastCheckTime = Time.time;
			Process();
		}
	}
	
	protected virtual void Process()
	{
		if(spawnTotal < maxMobs)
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
		if(spawnTotal >= maxMobs)
			return;
		
		// Spawning needs the activator inside spawnRadius of this spawner. The check compares
		// squared lengths, so no square root is taken.
		if((transform.position - activatorTransform.position).sqrMagnitude >= spawnRadius*spawnRadius)
			return;
		
		float a = UnityEngine.Random.Range(0.0f, 360.0f);
		float distance = UnityEngine.Random.Range(spawnDistanceMin, spawnDistanceMax);
		// Picks a point on a horizontal ring. For example, angle 90 and distance 50 give an offset
		// of about (0, 0, 50) from the activator.
		Vector3 sp = new Vector3(Mathf.Cos(a*Mathf.Deg2Rad)*distance, 0.0f, Mathf.Sin(a*Mathf.Deg2Rad)*distance);
		
		sp += activatorTransform.position;

		// Casts down from far above so the mob lands on the first spawnableLayers surface. If
		// nothing is hit, no mob spawns and spawnTotal is unchanged.
		Ray r = new Ray(sp+Vector3.up*10000.0f, Vector3.down);
		RaycastHit hit;
		if(Physics.Raycast(r, out hit, 100000.0f, spawnableLayers))
		{
			GameObject mob = (GameObject) Object.Instantiate(mobPrefabs[UnityEngine.Random.Range(0, mobPrefabs.Length)], hit.point, Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, 360.0f), Vector3.up));
			mobs.Add(mob);
			ScoringObject scoring = mob.GetComponent<ScoringObject>();
			if(scoring != null)
				scoring.onObjectActivated += HandleonObjectActivated;
			if(spawnEffect != null)
				Object.Instantiate(spawnEffect, hit.point + Vector3.up, Quaternion.identity);
		
			++spawnTotal;
		}
	}

	/// <summary>
	/// Runs when a spawned mob's ScoringObject activates. It unsubscribes and frees the mob's slot
	/// but leaves the object in the scene.
	/// </summary>
	void HandleonObjectActivated (ScoringObject self)
	{
		self.onObjectActivated -= HandleonObjectActivated;
		mobs.Remove(self.gameObject);
		--spawnTotal;
	}
	
	void Despawn()
	{
		Vector3 center = activatorTransform.position;
		List<GameObject> scheduledGO = new List<GameObject>();
		// Mobs are collected first and removed afterwards, because DespawnSingle removes entries
		// from mobs and would shift the indexes inside this loop.
		for(int i=0; i<spawnTotal; ++i)
		{
			GameObject mob = mobs[i];
			if(UnityEngine.Random.value < despawnProbability && Vector3.Distance(center, mob.transform.position) >= despawnDistance)
			{
				scheduledGO.Add(mob);
			}
		}
		
		int total = scheduledGO.Count;
		for(int i = 0; i < total; ++i)
		{
			DespawnSingle(scheduledGO[i]);
		}
	}
	
	/// <summary>
	/// Reverses Spawn for one mob. Unhooking the activation handler stops a later activation from
	/// decrementing spawnTotal a second time.
	/// </summary>
	protected void DespawnSingle(GameObject mobInstance)
	{
		mobs.Remove(mobInstance);
		if(despawnEffect != null)
			Object.Instantiate(despawnEffect, mobInstance.transform.position + Vector3.up, Quaternion.identity);
		ScoringObject scoring = mobInstance.GetComponent<ScoringObject>();
		if(scoring != null)
			scoring.onObjectActivated -= HandleonObjectActivated;
		
		Object.Destroy(mobInstance);
		--spawnTotal;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan; 
		
		DrawGizmoCircle(transform.position, spawnRadius, 10.0f);
		
		if(activatorTransform != null)
		{
			Gizmos.color = Color.gray;
			DrawGizmoCircle(activatorTransform.position, spawnDistanceMin, 10.0f);
			Gizmos.color = Color.green;
			DrawGizmoCircle(activatorTransform.position, spawnDistanceMax, 10.0f);
			Gizmos.color = Color.red;
			DrawGizmoCircle(activatorTransform.position, despawnDistance, 10.0f);
		}
	}
	
	/// <summary>
	/// Draws a circle as segments every smoothStep degrees, each vertex dropped onto ground. With
	/// the default step of 10, that is 36 lines.
	/// </summary>
	void DrawGizmoCircle(Vector3 center, float distance, float smoothStep = 10.0f)
	{
		Vector3 start = RaycastPoint(new Vector3(distance, 0.0f, 0.0f) + center);
		Vector3 end = Vector3.zero;
		for(float a = smoothStep; a <= 360; a += smoothStep)
		{
			end = RaycastPoint(new Vector3(Mathf.Cos(a*Mathf.Deg2Rad)*distance, 0.0f, Mathf.Sin(a*Mathf.Deg2Rad)*distance) + center);
			Gizmos.DrawLine(start, end);
			start = end;
		}	
	}
	
	/// <summary>
	/// Returns the spawnableLayers ground point under position, or position itself when the ray
	/// hits nothing.
	/// </summary>
	Vector3 RaycastPoint(Vector3 position)
	{
		float offsetUp = 10000.0f;
		RaycastHit hit;
		if(Physics.Raycast(position + Vector3.up*offsetUp, Vector3.down, out hit, offsetUp*100.0f, spawnableLayers))
		{
			return hit.point;
		}
		
		return position;
	}
}
