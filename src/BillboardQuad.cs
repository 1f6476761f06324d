/*
 * Each LateUpdate, points this object's forward axis directly away from the main camera.
 */
using UnityEngine;

public class BillboardQuad : MonoBehaviour {
	
	void LateUpdate (){
		
		Vector3 d = Camera.main.transform.position - transform.position;
		transform.rotation = Quaternion.LookRotation (d * -1);
		
	}
	
}
