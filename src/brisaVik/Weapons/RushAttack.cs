/*
 * Collider weapon that, while the attack continues, drives the owner's rigidbody forward at
 * rushSpeed once rushDelay has passed since use. It turns its hit collider off whenever the attack
 * is not continuing.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
	public class RushAttack : ColliderWeapon
	{
		public float rushSpeed = 10.0f;
		public float rushDelay = 0.5f;
		public float rushRotateSpeed = 10.0f;

        protected override void DoUpdate()
        {
            base.DoUpdate();
            if (continueAttack)
            {
                if (Time.time - lastUseTime > rushDelay)
                {
                    Transform ownerTransform = weaponOwner.transform;
                    ownerTransform.rigidbody.MovePosition(ownerTransform.position + ownerTransform.forward * Time.deltaTime * rushSpeed);
                }
            }
            else
            {
                hitCollider.enabled = false;
            }
        }
	}
}
