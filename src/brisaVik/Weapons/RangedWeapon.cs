/*
 * Ranged weapon that spawns projectiles. Attack records an optional target point. Fire launches
 * bulletsPerShot projectiles from random launch points, spawns a muzzle effect at the last launch
 * point and clears the target. LaunchProjectile aims each projectile, adds random recoil and makes
 * the projectile ignore the owner's enabled colliders. ValidateTargetListener tells whether a
 * listener is in range with a clear line of fire. Objects come from the default spawn pool when a
 * GameRoot exists and are instantiated otherwise.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
	public class RangedWeapon : AbstractWeapon
	{
		public enum Orientation
		{
			Local,
			Weapon
		}
		
		public int bulletsPerShot = 1;
		public ProjectileBase projectilePrefab;
		public Orientation orientation = Orientation.Local;
		public Transform[] launchPoints;
		public GameObject muzzlePrefab;
		public Transform muzzleParent;
        public bool unparentMuzzle = false;
		public Vector3 recoil = Vector3.zero;
        private Vector3 targetPoint = Vector3.zero;

        Collider[] ownerColliders = null;
		
		void Start()
		{
            // Owner colliders are collected once here; LaunchProjectile skips those that are
            // disabled at fire time.
            ownerColliders = weaponOwner.GetComponentsInChildren<Collider>();
		}

		public override bool Attack()
		{
            // Vector3.zero means no target point, so LaunchProjectile keeps the base direction.
            targetPoint = Vector3.zero;
            return base.Attack();
		}

        public bool Attack(Vector3 target)
        {
            targetPoint = target;
            return base.Attack();
        }
		
		protected override void Fire()
		{
			base.Fire();
			
            var pool = GameRoot.instance != null ? GameRoot.Game.defaultSpawnPool : null;
            Transform launchPoint = transform;
			for (int i = 0; i < bulletsPerShot; i++)
			{
				if (launchPoints.Length > 0)
					launchPoint = launchPoints[Random.Range(0, launchPoints.Length)];
				else
					launchPoint = transform;

                LaunchProjectile(launchPoint, targetPoint);
			}
			
			if (muzzlePrefab != null)
			{
                Transform effect;
                if (pool == null)
                    effect = ((GameObject)Instantiate(muzzlePrefab, launchPoint.position, muzzlePrefab.transform.rotation * launchPoint.rotation)).transform;
                else
                    effect = pool.Spawn(muzzlePrefab.transform, launchPoint.position, muzzlePrefab.transform.rotation * launchPoint.rotation);
                if (muzzleParent != null && effect != null && !unparentMuzzle)
                {
                    effect.parent = muzzleParent;
                    effect.localPosition = Vector3.zero;
                    effect.localRotation = Quaternion.identity;
                }
			}

            targetPoint = Vector3.zero;
		}
		
        protected virtual void LaunchProjectile(Transform launchPoint, Vector3 targetPoint)
		{
            GameObject ball;
            var pool = GameRoot.instance != null ? GameRoot.Game.defaultSpawnPool : null;
            if (pool == null)
                ball = (GameObject)Instantiate(projectilePrefab.gameObject);
            else
                ball = pool.Spawn(projectilePrefab.transform).gameObject;

            Vector3 direction = (orientation == Orientation.Local ? launchPoint.forward : weaponOwner.transform.forward);
            if (targetPoint != Vector3.zero)
            {
                Vector3 dir = (targetPoint - launchPoint.position).normalized;
                // The target direction replaces the base one only when their dot product is at
                // least 0.9, about 25.8 degrees apart; a target further off-axis is ignored.
                if (Vector3.Dot(direction, dir) >= 0.9f)
                    direction = dir;
            }
            // Recoil adds a random pitch within plus or minus recoil.x and a yaw within plus or
            // minus recoil.y degrees. With recoil (2, 4, 0), a shot can tilt up to 2 degrees
            // vertically and 4 sideways.
            direction = Quaternion.Euler(Random.Range(-recoil.x, recoil.x),
                                         Random.Range(-recoil.y, recoil.y),
                                         0) * direction;
			ProjectileBase pb = ball.GetComponent<ProjectileBase>();
            pb.powerScale = powerScale;
			pb.Launch(launchPoint.position, direction);

            foreach (var ownerCollider in ownerColliders)
            {
                if (ownerCollider.enabled)
                    Physics.IgnoreCollision(ball.collider, ownerCollider);
            }
		}

        public override void Stop()
        {
            base.Stop();

            targetPoint = Vector3.zero;
        }

		public override bool ValidateTargetListener(DamageListener listener)
		{
			Vector3 from = launchPoints.Length > 0 ? launchPoints[0].position : transform.position;
			// Range is measured from the first launch point to the point on the listener's bounds
			// nearest the weapon.
			Vector3 to = listener.collider.ClosestPointOnBounds(transform.position);
			bool validRange = (to - from).sqrMagnitude <= (range*range);
			if (!validRange)
				return false;

			RaycastHit hit;
			// Only the owner's layer is excluded from the ray.
			bool hitLine = Physics.Raycast(from, (to-from).normalized, out hit, range, ~(1 << weaponOwner.layer));
			// Valid only when nothing stands between: the first collider the line hits is the listener's.
			if (hitLine && hit.collider == listener.collider)
				return true;
			return false;
		}
	}
}
