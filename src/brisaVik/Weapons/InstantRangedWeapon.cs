/*
 * Ranged weapon whose shot resolves at once. Instead of flying, the projectile is taken from the
 * pool or instantiated, moved to the first raycast hit within range along the line to the target
 * point, and exploded there. On a miss it is despawned or destroyed without ever being launched.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
	public class InstantRangedWeapon : RangedWeapon
	{
        public LayerMask raycastMask = -1;

		protected override void LaunchProjectile(Transform launchPoint, Vector3 targetPoint)
		{
            Vector3 dir = (targetPoint - launchPoint.position).normalized;
            var pool = GameRoot.instance != null ? GameRoot.Game.defaultSpawnPool : null;
            GameObject ball = pool == null ? (GameObject)Instantiate(projectilePrefab.gameObject) : pool.Spawn(projectilePrefab.transform).gameObject;

            RaycastHit hit;
            if (Physics.Raycast(launchPoint.position, dir, out hit, range, raycastMask))
            {
                ball.transform.position = hit.point;
                ProjectileBase pb = ball.GetComponent<ProjectileBase>();
                pb.powerScale = powerScale;
                pb.Explode();
            }
            else if (pool == null)
                Destroy(ball);
            else
                pool.Despawn(ball.transform);
		}
	}
}
