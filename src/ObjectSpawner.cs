/*
 * Keeps at most one instance of objectPrefab for this spawner, checking the player's distance
 * every updateInterval seconds. An active instance beyond despawnDistance of the player is
 * deactivated. If none is active and the player is within spawnDistance of the spawner, the
 * instance is created, or reactivated and reset to the spawner's pose.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour 
{
	public float spawnDistance = 100.0f;
	public float despawnDistance = 150.0f;
	public GameObject objectPrefab;
	public float updateInterval = 1.0f;
	float lastTimeCheck;
	GameObject spawnedObject;

	void Update () 
	{
		if(Time.time - lastTimeCheck > updateInterval)
		{
			Transform playerTransform = GameRoot.Player.transform;
			lastTimeCheck = Time.time;
			
			bool spawnCondition = (transform.position - playerTransform.position).sqrMagnitude < spawnDistance * spawnDistance;
			// Despawning measures from the instance's own position, which may have moved away from
			// the spawner.
			bool despawnCondition = spawnedObject != null && (spawnedObject.transform.position - playerTransform.position).sqrMagnitude > despawnDistance * despawnDistance;
			
			if(spawnedObject != null && spawnedObject.activeSelf)
			{
				if(despawnCondition)
				{
					Debug.Log("ObjectSpawner > despawn " + objectPrefab);
					spawnedObject.SetActive(false);
				}
			}
			
			if(spawnedObject == null || spawnedObject.activeSelf == false)
			{
				if(spawnCondition)
				{
					Debug.Log("ObjectSpawner > spawn " + objectPrefab);
					if(spawnedObject == null)
						spawnedObject = (GameObject)Object.Instantiate(objectPrefab, transform.position, transform.rotation);
					else
					{
						spawnedObject.SetActive(true);
						spawnedObject.transform.position = transform.position;
						spawnedObject.transform.rotation = transform.rotation;
					}
				}
			}
		}
	}
}
