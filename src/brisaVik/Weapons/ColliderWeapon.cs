using UnityEngine;
using System.Collections.Generic;

namespace brisaVik.Weapons
{
	/// <summary>
	/// A weapon that hurts by touch: its hitCollider (a trigger on this weapon's own object) is on
	/// from Fire until the attack ends, and each DamageListener it touches then takes
	/// damage × powerScale once per attack.
	/// </summary>
	public class ColliderWeapon : AbstractWeapon
	{
		public Collider hitCollider;
		public GameManager.DamageType damageType;
		public float damage = 1.0f;

		private List<DamageListener> hitListeners = new List<DamageListener>();

		void Awake()
		{
			hitCollider.enabled = false;
		}

		protected override void Fire()
		{
			base.Fire();

			hitListeners.Clear();
			hitCollider.enabled = true;
		}

		protected override void End()
		{
			base.End();

			hitCollider.enabled = false;
		}

		void OnTriggerEnter(Collider other)
		{
			if (!hitCollider.enabled)
				return;

			var dl = other.GetComponent<DamageListener>();
			// The owner's own listeners are skipped, so a rush never hurts the one rushing.
			if (dl == null || dl.destroyable == null || dl.destroyable.gameObject == weaponOwner || hitListeners.Contains(dl))
				return;

			hitListeners.Add(dl);
			dl.ApplyDamage(damage * powerScale, weaponOwner, damageType);
		}
	}
}
