/*
 * Moves a kinematic body around a loop of waypoints. It first turns in place toward the current
 * point and walks forward only once it faces that point within 0.1 degrees. On arrival it moves on
 * to the next point, wrapping back to the first.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SpiderController : MonoBehaviour {
	
	public Transform[] walkPoints;
	public float walkSpeed = 5f;
	public float turnSpeed = 10f;
	
	private int targetPointIndex = 0;
	private Transform targetPoint;
	
	void Start ()
	{
		if(walkPoints.Length < 2)
		{
			Debug.LogWarning("SpiderController > need at least 2 points to play");
			Destroy(this.gameObject);
		}
		
		targetPoint = walkPoints[targetPointIndex];				
	}
	
	void Update ()
	{		
		// Once the rigidbody is no longer kinematic, physics moves the body, so this controller
		// removes itself rather than override it.
		if(!rigidbody.isKinematic)
		{
			Destroy(this);
			return;
		}
		
		Vector3 direction = (targetPoint.position - this.transform.position).normalized;
		float angle = Vector3.Angle(direction, this.transform.forward);				
		
		if(Mathf.Abs(angle) > 0.1f)
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.deltaTime);
		else
		{
			this.transform.position += this.transform.forward * walkSpeed * Time.deltaTime;
			// The arrival threshold is this frame's travel, so with speed 5 and a frame of 0.02 s
			// that is 0.1 units.
			if(Vector3.Distance(this.transform.position, targetPoint.position) < walkSpeed * Time.deltaTime)
			{
				targetPointIndex++;
				if(targetPointIndex >= walkPoints.Length)
					targetPointIndex = 0;
				
				targetPoint = walkPoints[targetPointIndex];
			}
		}
	}
}
