/*
 * Melee weapon that strikes one chosen victim. Attack(victim) stores the victim and clears it
 * again if the base attack refuses. Fire damages the first damage listener under the victim whose
 * best hit point is within range and ahead of the weapon.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
    public class SingleMeleeWeapon : AbstractWeapon
    {
        public GameManager.DamageType damageType;
        public float damage = 1.0f;
        public float minHeading = 0.5f;

        private DestroyableObject targetVictim = null;

        public bool Attack(DestroyableObject victim)
        {
            targetVictim = victim;

            bool attackSuccess = base.Attack();

            if (!attackSuccess)
                targetVictim = null;

            return attackSuccess;
        }
        protected override void Fire()
        {
            base.Fire();

            var dls = targetVictim.GetComponentsInChildren<DamageListener>();
            // Only the first listener that passes CanAttack takes damage, scaled by powerScale.
            var dl = System.Array.Find<DamageListener>(dls, CanAttack);
            if (dl != null)
            {
                dl.ApplyDamage(damage * powerScale, weaponOwner, damageType);
            }
        }

        private bool CanAttack(DamageListener target)
        {
            var hitPoint = target.GetBestHitPointFor(transform.position, range);
            var dir = hitPoint - transform.position;
            if (dir.sqrMagnitude > range * range)
                return false;
            // The y component is replaced with the forward vector's y before normalizing, so a
            // target far above or below is not rejected for its height alone.
            dir.y = transform.forward.y;
            // minHeading is a cosine limit: 0.5 allows targets within 60 degrees of forward, and a
            // dot of exactly 0.5 fails.
            if (Vector3.Dot(transform.forward, dir.normalized) <= minHeading)
                return false;
            return true;
        }

        public override void Stop()
        {
            base.Stop();

            targetVictim = null;
        }

        void OnDrawGizmos()
        {
            Gizmos.color = new Color(1.0f, 0, 1.0f, 0.3f);
            Gizmos.DrawSphere((rangeCheck == RangeCheckTransform.Self ? transform : weaponOwner.transform).position, range);
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(transform.position, transform.position + Quaternion.AngleAxis((1 - minHeading) * 90, Vector3.up) * transform.forward * range);
            Gizmos.DrawLine(transform.position, transform.position + Quaternion.AngleAxis((1 - minHeading) * -90, Vector3.up) * transform.forward * range);
        }
    }
}
