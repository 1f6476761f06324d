/*
 * Reparents the object under the main camera on enable, keeping its local offset so it follows the
 * view.
 */
using UnityEngine;

public class CameraDecoration : MonoBehaviour {

	// Use this for initialization
	void OnEnable () 
	{
		if (Camera.main != null)
		{
			Vector3 shift = transform.localPosition;
			transform.parent = Camera.main.transform;
			transform.localPosition = shift;
		}
	}
}
