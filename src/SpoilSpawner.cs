/*
 * Keeps at most one spawned pickup out at a time. While none is out, it rolls spawnProbability
 * every 0.1 s and, on success, instantiates a random prefab at spawnPoint under this object. When
 * the game reports a hit on that exact instance, the spawner clears its flag and pushes the next
 * roll back by spawnDelay.
 */
using UnityEngine;

public class SpoilSpawner : MonoBehaviour {
	
	public GameObject spawnEffect;
	public bool spawnOnStart;
	public Transform spawnPoint;
	public ScoringObject[] spoilPrefabs;
	
	public float spawnProbability = 0.01f;
	public float spawnDelay = 1f;
	
	private float lastSpawnCheck = 0f;
	
	private bool spoilSpawned;
	private ScoringObject spawned;
	
	void OnEnable ()
	{
		if(GameRoot.instance != null)
			GameRoot.Game.onHitScoringObject += HandleonHitScoringObject;
		
		if(spawnEffect != null)
			spawnEffect.SetActive(false);
	}

	void HandleonHitScoringObject (ScoringObject objectRef, int score)
	{
		if(objectRef == spawned)
		{
			Debug.Log("SpoilSpawner > picked up " + objectRef);
			spoilSpawned = false;
			// Setting the check time in the future delays rolling; with spawnDelay 1, the first
			// roll comes 1.1 s after the pickup.
			lastSpawnCheck = Time.time + spawnDelay;
			
			if(spawnEffect != null)
				spawnEffect.SetActive(false);
		}
	}
	
	void OnDisable ()
	{
		if(GameRoot.instance != null)			
			GameRoot.Game.onHitScoringObject -= HandleonHitScoringObject;
	}
	
	void Start ()
	{
		if(spawnOnStart)
			DoSpoilSpawn(false);
		
		lastSpawnCheck = Time.time;
	}
	
	void Update ()
	{
		if(!spoilSpawned && Time.time - lastSpawnCheck >= 0.1f)
		{
			lastSpawnCheck = Time.time;
			if(Random.value < spawnProbability)
			{				
				DoSpoilSpawn(true);
			}
		}
	}
	
	void DoSpoilSpawn (bool withEffect = true)
	{
		spoilSpawned = true;
		
		ScoringObject prefab = spoilPrefabs[Random.Range(0, spoilPrefabs.Length)];
		GameObject obj = (GameObject)Instantiate(prefab.gameObject);
		
		obj.transform.parent = this.transform;
		obj.transform.position = spawnPoint.position;
		
		if(spawnEffect != null)
			spawnEffect.SetActive(true);
		
		spawned = obj.GetComponent<ScoringObject>();		
	}
}
