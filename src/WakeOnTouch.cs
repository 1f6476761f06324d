/*
 * Turns a kinematic body into a falling one the first time the player touches it or anything hits
 * it hard enough. It also stops its animation and wakes the listed child bodies.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class WakeOnTouch : MonoBehaviour {
	private bool activated;

	public Rigidbody[] activateChildren;

	void OnEnable () {
		activated = false;
	}

	void OnCollisionEnter (Collision collision) {
		// Unity still sends collision messages to disabled components, so enabled is checked here;
		// activated limits the wake to once per enable.
		if (!enabled || activated) return;

		if (collision.gameObject.tag == "Player" || collision.relativeVelocity.magnitude > Config.MinCollisionPowerForNonPlayerObject) {
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			activated = true;

			if (animation != null) {
				animation.Stop();
			}

            Animator a = GetComponent<Animator>();
            if (a != null && a)
            {
                a.StopPlayback();
                a.enabled = false;
                rigidbody.AddExplosionForce(100f, collision.contacts[0].point, 1,-0.5f);
            }

			foreach (Rigidbody r in activateChildren) {
				// A null entry is skipped; the children listed after it still wake.
				if (r == null) continue;
				
				r.isKinematic = false;
				r.useGravity = true;
			}
		}
	}
}
