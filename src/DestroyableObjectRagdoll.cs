/*
 * Switches a character from animation to ragdoll physics when its DestroyableObject reports
 * destruction. OnEnable subscribes to that event and freezes the bones as kinematic triggers; the
 * handler marks the object dead and calls StartRagdoll with the direction pointing away from the
 * destroyer, which turns off the Animator and releases the bones.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DestroyableObjectRagdoll : MonoBehaviour {

	public bool isDead;
	
	public Transform[] ragdollBones;
	
	void OnEnable () {
		
		
		var destr = GetComponent<DestroyableObject>();
		if (destr!=null) {
			destr.onObjectDestroyed+=HandleonObjectDestroyed;
		}
		
		isDead = false;
		
		foreach (var b in ragdollBones) {
			
			// Bones without both a Rigidbody and a Collider are skipped, here and when the ragdoll
			// starts.
			if (b.rigidbody == null || b.collider == null) continue;
			b.rigidbody.isKinematic = true;
			b.collider.isTrigger = true;
			
		}
		
	}
	
	void HandleonObjectDestroyed (DestroyableObject obj, GameObject source)
	{
		isDead = true;
		StartRagdoll((transform.position-source.transform.position).normalized);
	}
	
	void OnDisable() {
		var destr = GetComponent<DestroyableObject>();
		if (destr!=null) {
			destr.onObjectDestroyed-=HandleonObjectDestroyed;
		}
	}
	
	void StartRagdoll(Vector3 force) {
		
		var anim = GetComponent<Animator>();
		if (anim!=null) {
			anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
			anim.enabled = false;
		}
		
		// Every bone gets this same velocity: with the root at rest and the source straight behind
		// along -z, it is (0,-3,1).
		force = rigidbody.velocity+force+Vector3.down*3f;
		rigidbody.isKinematic = true;
		
		Physics.IgnoreLayerCollision(gameObject.layer, gameObject.layer);
		
		foreach (var b in ragdollBones) {
			
			if (b.rigidbody == null || b.collider == null) continue;
			b.rigidbody.isKinematic = false;
			b.collider.isTrigger = false;
			b.rigidbody.drag = 0;
			b.rigidbody.velocity = force;
			
		}
		
		
	}
	
}
