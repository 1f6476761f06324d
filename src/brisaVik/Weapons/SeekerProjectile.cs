/*
 * Projectile that steers toward a target. When targetPlayer is set, enable picks the player from
 * GameRoot or by the Player tag. Each frame the rotation slerps toward the target's collider
 * centre, renderer centre or position, and the base FixedUpdate flies along the new forward.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
    public class SeekerProjectile : ProjectileBase
    {
        public bool targetPlayer = false;
        public string[] targetTags;
        public float courseChangeRate = 1.0f;

        private Transform target;

        protected override void OnEnable()
        {
            base.OnEnable();
            isDead = false;
            if (targetPlayer)
            {
                if (GameRoot.instance != null)
                {
                    target = GameRoot.Player;
                }
                else
                {
                    GameObject go = GameObject.FindGameObjectWithTag("Player");
                    if (go != null)
                        target = go.transform;
                }
            }
        }

        void Update()
        {
            if (target == null)
                return;

            Vector3 pos = target.collider != null ? target.collider.bounds.center :
                                      target.renderer != null ? target.renderer.bounds.center :
                                      target.position;
            Vector3 dir = (pos - transform.position).normalized;
            Quaternion rot = Quaternion.LookRotation(dir, Vector3.up);
            // courseChangeRate scales the per-frame blend. A rate of 2 at 60 fps turns about 3% of
            // the remaining angle each frame, and Slerp clamps the blend at 1.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * courseChangeRate);
        }
    }
}
