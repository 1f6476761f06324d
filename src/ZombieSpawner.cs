/*
 * Keeps enemies around a centre, by default the player. Every checkFrequency seconds, Process may
 * spawn one at a random point on the ground and despawns some that are far away. zombies and
 * spawnTotal change together in Spawn and DespawnSingle, and subclasses override Process to drive
 * spawning themselves. manualSpawn stops the timed calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSpawner : MonoBehaviour {
	public bool manualSpawn;

	public float checkFrequency = 1;
	public float spawnProbability = 0.05f;
	public float despawnProbability = 0.05f;
	public int maxZombieAmount = 10;
	public float despawnDistance = 70f;
	public float spawnDistanceMin = 40f;
	public float spawnDistanceMax = 60f;
    /// <summary>
    /// Only a holder for the minimum and maximum spawn distance, filled in Start.
    /// </summary>
    protected RangeAttribute spawnDistance;
	public Transform spawnCenter;
	public LayerMask spawnableLayers;
	public GameObject spawnEffect;
	public GameObject despawnEffect;
	public GameObject[] zombiePrefab;
	
	private float lastCheckTime;

	protected int spawnTotal;
    protected List<GameObject> zombies;

	void Start () {
        spawnDistance = new RangeAttribute(spawnDistanceMin, spawnDistanceMax);
        lastCheckTime = Time.time;
        zombies = new List<GameObject>();

        if (spawnCenter == null) {
			spawnCenter = GameRoot.Player;
		}
	}

	void Update () {
		if (GameRoot.instance != null && GameRoot.Game.controlsLocked)
			return;

		if (manualSpawn) return;

		if (Time.time - lastCheckTime > checkFrequency) {
			lastCheckTime = Time.time;
			Process();
		}
	}

	protected virtual void Process () {
		if (spawnTotal < maxZombieAmount && Random.value < spawnProbability) {
			Spawn ();
		}

		Despawn();
	}

	protected void Spawn () {
		if (spawnTotal >= maxZombieAmount)
			return;

		float angle = Random.Range(0f, 360f);
        float distance = Random.Range(spawnDistance.min, spawnDistance.max);

		// Polar offset on the horizontal plane: angle 90 with distance 50 puts the point 50 units
		// along +Z from the centre.
		Vector3 position = new Vector3(
			Mathf.Cos(angle * Mathf.Deg2Rad) * distance,
            0,
			Mathf.Sin(angle * Mathf.Deg2Rad) * distance
		);
        position += spawnCenter.position;

		// raycast
		Ray ray = new Ray(position + Vector3.up * 10000f, Vector3.down);
        RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 100000f, spawnableLayers)) {
			GameObject zombie = (GameObject)Instantiate(
				zombiePrefab[Random.Range(0, zombiePrefab.Length)],
				hit.point,
				Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up)
			);
            zombies.Add(zombie);

			if (spawnEffect != null) {
				Instantiate(spawnEffect, hit.point + Vector3.up, Quaternion.identity);
			}

			spawnTotal++;
		}
     
	}

	private void Despawn () {
        Vector3 position = spawnCenter.position;
        
        // Collected first because DespawnSingle removes entries from zombies, which the first loop
        // indexes.
        List<GameObject> despawnList = new List<GameObject>();

		for (int i = 0; i < spawnTotal; i++) {
            var z = zombies[i];

			// Only enemies at least despawnDistance away can be removed, each with
			// despawnProbability per check.
			if (Random.value < despawnProbability && Vector3.Distance(position, z.transform.position) >= despawnDistance) {
				despawnList.Add(z);
			}
		}

		for (int i = 0, c = despawnList.Count; i < c; i++) {
            DespawnSingle(despawnList[i]);
		}
	}

    protected void DespawnSingle (GameObject zombie) {
        zombies.Remove(zombie);

        if (despawnEffect != null) {
            Instantiate(despawnEffect, zombie.transform.position + Vector3.up, Quaternion.identity);
        }

        Destroy(zombie);
        spawnTotal--;
    }
}
