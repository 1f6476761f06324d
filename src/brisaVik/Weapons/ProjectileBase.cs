/*
 * Projectile that flies straight along its forward axis for lifeTime seconds after Launch, then
 * removes itself. A collision calls Explode, which damages each listener within the sphere
 * collider's radius, scaled by powerScale. Die then returns the projectile to the spawn pool or
 * destroys it, and spawns the die effect. isDead keeps Die and Explode from running twice per
 * life.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
	public class ProjectileBase : MonoBehaviour 
	{
		public float damage;
		public float lifeTime = 3.0f;
		public float flySpeed = 1.0f;
        public GameManager.DamageType damageType = GameManager.DamageType.Push;
		private float launchTime = 0.0f;
        [HideInInspector]public float powerScale = 1.0f;
		public GameObject dieEffectPrefab;

        /// <summary>
        /// This is reset on each enable, so a pooled projectile can die again after being
        /// respawned.
        /// </summary>
        protected bool isDead = false;

        // Fixes trail issue
        float trailTime = 0;

		protected virtual void OnEnable()
		{
			isDead = false;
            TrailRenderer trail = GetComponent<TrailRenderer>();
            if (trail != null)
            {
                trailTime = trail.time;
                // The configured trail time is saved and zeroed here; the next FixedUpdate, or
                // OnDisable, puts it back.
                trail.time = 0;
            }
		}

        void OnDisable()
        {
            if (trailTime > 0)
            {
                TrailRenderer trail = GetComponent<TrailRenderer>();
                if (trail != null)
                    trail.time = trailTime;
            }
        }

		public void Launch(Vector3 from, Vector3 direction)
		{
			transform.position = from;
			transform.rotation = Quaternion.LookRotation(direction);
			launchTime = Time.time;
		}

		void FixedUpdate()
		{
            if (trailTime > 0)
            {
                TrailRenderer trail = GetComponent<TrailRenderer>();
                trail.time = trailTime;
                trailTime = 0;
            }

			if ((Time.time-launchTime) < lifeTime)
				rigidbody.MovePosition(transform.position + transform.forward * flySpeed * Time.fixedDeltaTime);
			else
				Die();
		}

		void Die()
		{
			if (isDead)
				return;

			ParticleSystem system = GetComponent<ParticleSystem>();
			if (system != null)
				system.Clear();
			ParticleSystem[] childSystems = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem childSystem in childSystems)
				childSystem.Clear();

            var pool = GameRoot.instance != null ? GameRoot.Game.defaultSpawnPool : null;
            if (pool != null)
                pool.Despawn(transform, pool.transform);
            else
                Destroy(gameObject);

            if (dieEffectPrefab != null)
            {
                if (pool != null)
                    pool.Spawn(dieEffectPrefab.transform, transform.position, dieEffectPrefab.transform.rotation);
                else
                    Instantiate(dieEffectPrefab, transform.position, dieEffectPrefab.transform.rotation);
            }

			isDead = true;
		}

		void OnCollisionEnter(Collision collisionInfo)
		{
			Explode();
		}

        public void Explode()
        {
            if (isDead)
                return;
            // The blast radius is this object's SphereCollider radius, so the projectile needs a
            // sphere collider for this cast to succeed.
            Collider[] cols = Physics.OverlapSphere(transform.position, ((SphereCollider)this.collider).radius);
            foreach (Collider col in cols)
            {
                DamageListener dl = col.GetComponent<DamageListener>();
                if (dl != null)
                {
                    Debug.Log("Projectile explode > apply " + (damage * powerScale)+ " dmg to " + dl.destroyable);
                    // Damage is damage times powerScale, so 10 with a scale of 1.5 deals 15. The
                    // projectile object is passed as the source.
                    dl.ApplyDamage(damage * powerScale, gameObject, damageType);
                }
            }
            Die();
        }
	}
}
