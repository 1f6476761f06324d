/*
 * Melee weapon that plays a timed sequence of area attacks. Fire resets the sequence, and each
 * DoUpdate performs the next attack point once its time offset since the last use has passed. Each
 * attack hits every damage listener inside that point's sphere except the owner, then plays a
 * random fire sound.
 */
#define USE_CHARACTER_CONDITIONAL_MOVEMENT

using UnityEngine;

namespace brisaVik.Weapons
{
	public class MeleeWeapon : AbstractWeapon
	{

		[System.Serializable]
		public class WeaponAttackPoint
		{
			public float time = 0.0f;
            public GameManager.DamageType damageType;
            public float damage = 0.0f;
			public float distance = 0.0f;
		}

		public WeaponAttackPoint[] attacks;

		/// <summary>
		/// Index of the next entry in attacks; reaching the array length ends the sequence.
		/// </summary>
		private int attackPoint = 0;
		private bool attacking = false;

        protected override void Fire()
        {
            attackPoint = 0;
            attacking = true;
        }

        protected override void DoUpdate()
        {
            base.DoUpdate();

            if (!attacking)
                return;

            if (attackPoint >= attacks.Length)
            {
                attacking = false;
                return;
            }

            WeaponAttackPoint attack = attacks[attackPoint];
            // Offsets count from lastUseTime, not from the previous attack: with times 0.2 and
            // 0.5, the second hit lands 0.5 s after use. At most one point fires per update, so
            // points with equal times run on successive frames.
            if (Time.time - lastUseTime > attack.time)
            {
                PerformAttack(attack);
                attackPoint++;
            }
        }

		private void PerformAttack(WeaponAttackPoint point)
		{
            if (GameRoot.instance != null && GameRoot.Game.gameEnded)
                return;

            Collider[] hits = Physics.OverlapSphere(transform.position, point.distance);
            if (hits.Length == 0)
                return;

            foreach (Collider hit in hits)
            {
                var dl = hit.GetComponent<DamageListener>();
                if (dl == null)
                    continue;
                if (dl.gameObject == weaponOwner)
                    continue;
                // apply with multiplier
                dl.ApplyDamage(point.damage * powerScale, weaponOwner, point.damageType);
            }

            if (fireSounds.Length > 0)
            {
                if (audio != null)
                    audio.PlayOneShot(fireSounds[Random.Range(0, fireSounds.Length)]);
                else
                    AudioSource.PlayClipAtPoint(fireSounds[Random.Range(0, fireSounds.Length)], transform.position);
            }
		}

		void OnDrawGizmos()
		{
			if (attacks == null) return;
			Color[] colors = new Color[]{Color.red, Color.grey, Color.blue, Color.yellow, Color.cyan};
			int steps = attacks.Length;
			// Only the first four points are drawn, since the limit is one less than the five
			// colours.
			steps = Mathf.Min(steps, colors.Length-1);
			for (int i = 0; i < steps; i++)
			{
				Gizmos.color = colors[i];
				Gizmos.DrawWireSphere(transform.position, attacks[i].distance);
			}
		}
	}
}
