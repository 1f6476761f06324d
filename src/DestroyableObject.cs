using UnityEngine;

/// <summary>
/// Health of anything that can be hurt. Weapons hit its DamageListeners (hit colliders on this
/// object or its children), which forward the damage here.
/// </summary>
public class DestroyableObject : MonoBehaviour {
	public delegate void DestroyableObjectDelegate(DestroyableObject obj, GameObject source);
	public event DestroyableObjectDelegate onObjectHit;
	public event DestroyableObjectDelegate onObjectHealthChanged;
	public event DestroyableObjectDelegate onObjectDestroyed;

	public float totalHp = 10;
	/// <summary>
	/// Damage is divided by 1 + defenseFactor: 0 takes it all, 1 halves it.
	/// </summary>
	public float defenseFactor = 0;

	public float hp { get; private set; }
	public DamageListener[] listeners { get; private set; }

	void Awake () {
		hp = totalHp;
		listeners = GetComponentsInChildren<DamageListener>();
	}

	public void ApplyDamage (float amount, GameObject source, GameManager.DamageType damageType) {
		// Already destroyed: nothing more to hit.
		if (hp <= 0) return;

		hp = Mathf.Max(0, hp - amount / (1 + defenseFactor));

		if (onObjectHit != null) onObjectHit(this, source);
		if (onObjectHealthChanged != null) onObjectHealthChanged(this, source);

		if (hp <= 0) {
			Debug.Log("DestroyableObject > " + name + " destroyed by " + (source != null ? source.name : "nothing") + " (" + damageType + ")");
			if (onObjectDestroyed != null) onObjectDestroyed(this, source);
		}
	}

	/// <summary>
	/// Only the living heal, up to totalHp; Resurrect brings the destroyed back.
	/// </summary>
	public void Heal (float amount) {
		if (hp <= 0) return;
		hp = Mathf.Min(totalHp, hp + amount);
		if (onObjectHealthChanged != null) onObjectHealthChanged(this, null);
	}

	public void Resurrect () {
		hp = totalHp;
		if (onObjectHealthChanged != null) onObjectHealthChanged(this, null);
	}
}
