/*
 * Trigger volume that starts floating and plays a splash for each entering collider that carries
 * FloatInWater, and ends floating when it exits. The static instance points to the most recently
 * enabled volume.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class WaterVolume : MonoBehaviour {
	
	static WaterVolume _instance;
	public static WaterVolume instance {
		get { return _instance; }
		set { }
	}
	
	[SerializeField] protected GameObject splashEffect;
	[SerializeField] protected AudioClip[] splashSounds;
	[SerializeField] protected float effectSleepTime = 1f;
	
	private float sleepTimer;
	void OnEnable ()
	{
		_instance = this;
	}
	
	void Awake ()
	{
		sleepTimer = Time.time;
	}
	
	void OnTriggerEnter (Collider other)
	{
		FloatInWater floater = other.gameObject.GetComponent<FloatInWater>();
		if(floater != null) 
		{
			floater.StartFloating();
			
			// The effect is limited to one per effectSleepTime seconds across all entries; the
			// sound below has no such limit here.
			if(splashEffect != null && Time.time - sleepTimer > effectSleepTime)
			{
				sleepTimer = Time.time;
				PathologicalGames.SpawnPool pool = GameRoot.Game.defaultSpawnPool;
				
				Transform spawned = pool.Spawn(splashEffect.transform);
				Vector3 colliderPoint = this.collider.ClosestPointOnBounds(other.transform.position);
				// The effect is placed at the point on the volume's bounds nearest the entering
				// object, raised 0.1 units, and returned to the pool after 2 s.
				colliderPoint.y += 0.1f;
				spawned.position = colliderPoint;
				pool.Despawn(spawned, 2f);
			}
			
			if(splashSounds.Length > 0)
			{
				GameRoot.Sound.PlaySoundLimited(splashSounds[Random.Range(0, splashSounds.Length)], other.transform.position);
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		FloatInWater floater = other.gameObject.GetComponent<FloatInWater>();
		if(floater != null)
			floater.EndFloating();
	}
}
