// Stand-in for the PoolManager library (PathologicalGames): a SpawnPool that keeps despawned instances inactive under itself and reuses them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }

		/// <summary>A despawned instance of the prefab, placed and activated, else a new one under the pool.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			List<Transform> free;
			if (despawned.TryGetValue(prefab, out free))
				while (free.Count > 0)
				{
					Transform inst = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
					if (inst == null) continue;
					inst.position = pos;
					inst.rotation = rot;
					inst.gameObject.SetActive(true);
					return inst;
				}
			Transform made = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
			made.parent = transform;
			prefabOf[made] = prefab;
			return made;
		}

		public void Despawn(Transform instance)
		{
			if (!instance.gameObject.activeSelf) return;
			instance.gameObject.SetActive(false);
			instance.parent = transform;
			Transform prefab;
			if (!prefabOf.TryGetValue(instance, out prefab)) return;
			if (!despawned.ContainsKey(prefab)) despawned[prefab] = new List<Transform>();
			despawned[prefab].Add(instance);
		}

		public void Despawn(Transform instance, Transform parent)
		{
			Despawn(instance);
			instance.parent = parent;
		}

		public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds)); }

		IEnumerator DespawnLater(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (instance != null) Despawn(instance);
		}
	}
}
