/*
 * Applies a one-shot blast centred on this object: on the first Update after each enable, every
 * collider in the sphere whose layer is in the mask gets an explosion force if it has a rigidbody,
 * and a damage listener on it gets damage that falls off with squared distance.
 */
#define USE_CHARACTER_CONDITIONAL_MOVEMENT

using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float damage;
    private bool activated;

    public float radius = 3.0f;
    public float force = 1000.0f;
    public ForceMode forceMode = ForceMode.Impulse;
    public LayerMask effectMask = -1;

    void OnEnable()
    {
        // Re-arming here lets a reused or re-enabled object explode again on its next Update.
        activated = false;
    }

    void Update()
    {
        if (!activated)
        {
            Collider[] cols = Physics.OverlapSphere(transform.position, radius);
            Debug.Log("Explosion > explode " + cols.Length + " colliders");
            foreach (Collider col in cols)
            {
                // check layer
                if (((1 << col.gameObject.layer) & effectMask.value) == 0)
                    continue;

                // apply explosion
                if (col.rigidbody != null)
                {
                    col.rigidbody.WakeUp();
                    col.rigidbody.AddExplosionForce(force, transform.position, radius, 1.0f, forceMode);
                }

                // apply damage
                DamageListener dl = col.GetComponent<DamageListener>();
                if (dl != null && damage != 0.0f)
                {
                    // Falloff is squared distance over squared radius, not linear: with damage 10
                    // and radius 3, a collider 1.5 away gets Lerp(10, 0, 2.25 / 9) = 7.5. Lerp
                    // clamps, so a collider whose pivot lies past the radius gets 0.
                    dl.ApplyDamage(Mathf.Lerp(damage, 0.0f, (col.transform.position - transform.position).sqrMagnitude / (radius * radius)), gameObject, GameManager.DamageType.Explosive);
                }
            }
            // This is set after the loop, so the blast runs once per enable even when no collider
            // was found.
            activated = true;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1.0f, 0, 0, 0.5f);
        Gizmos.DrawSphere(transform.position, radius);
    }
}
