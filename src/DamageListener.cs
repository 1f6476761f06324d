using UnityEngine;

/// <summary>
/// A hit collider of a DestroyableObject, on the destroyable itself or on a child (a head, a
/// wheel): damage that reaches it, times its multiplier, goes to the destroyable.
/// </summary>
public class DamageListener : MonoBehaviour {
	public float damageMultiplier = 1;
	/// <summary>
	/// Found on this object or its parents when not set.
	/// </summary>
	public DestroyableObject destroyable;

	void Awake () {
		for (Transform t = transform; t != null && destroyable == null; t = t.parent)
			destroyable = t.GetComponent<DestroyableObject>();
	}

	public void ApplyDamage (float amount, GameObject source, GameManager.DamageType damageType) {
		if (destroyable != null) destroyable.ApplyDamage(amount * damageMultiplier, source, damageType);
	}

	/// <summary>
	/// The point of its collider nearest to position; maxDistance is left to the caller's range test.
	/// </summary>
	public Vector3 GetBestHitPointFor (Vector3 position, float maxDistance) {
		return collider != null ? collider.ClosestPointOnBounds(position) : transform.position;
	}
}
