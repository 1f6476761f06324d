/*
 * Moves a GameObject along a list of Vector3 waypoints, one waypoint at a time, turning it toward
 * each one. OnEnter checks the inputs, copies the path and resets the index. OnUpdate then steers
 * toward the current waypoint each frame and advances the index once the waypoint is within
 * threshold. The action finishes after the last waypoint. A CharacterController drives the
 * movement when there is one; otherwise a Rigidbody does.
 */
using UnityEngine;
using System.Collections.Generic;


namespace StateMachine.Action
{
	[System.Serializable]
	[Info(category = "CharacterController",
		         description = "Follows Vector3 list path.",
		         url = "https://docs.unity3d.com/Documentation/ScriptReference/CharacterController.Move.html")]
	public class FollowPath : StateAction
	{
		[Tooltip("A game object that has a CharacterController")]
		[ObjectType(typeof(GameObject))]
		[RequiredField(DefaultReference.Owner, false)]
		public ObjectParameter gameObject;
		[RequiredField]
		public ListParameter path;
		[Tooltip("The speed to move.")]
		public FloatParameter speed;
		[Tooltip("The speed to turn.")]
		public FloatParameter turnSpeed;
		[Tooltip("Path point distance to move to the next point.")]
		public FloatParameter threshold;
		
		
		private CharacterController controller;
		private Rigidbody rigidbody;
		private Transform transform;
		private int currentWaypoint;
		List<Vector3> vectorPath;

		public override void OnEnter()
		{
			if (gameObject.Value == null)
			{
				enabled = false;
				Debug.LogWarning("GameObject paramter in action " + GetType().ToString() + " is null. If you assigned the parameter in the same state, create a new state, transition to it and execute this action. Action disabled!");
				return;
			}
		
			controller = ((GameObject)gameObject.Value).GetComponent<CharacterController>();
			rigidbody = ((GameObject)gameObject.Value).GetComponent<Rigidbody>();
			// Either component is enough. When both exist, the CharacterController is used.
			if (controller == null && rigidbody == null)
			{
                enabled = false;
                Debug.LogWarning("Missing Component! " + GetType().ToString() + " requires the CharacterController or Rigidbody component on the GameObject. Action disabled!");
                return;
			}
			if (path == null || path.Value == null)
			{
                enabled = false;
				Debug.LogWarning("FollowPath > Invalid path!");
				return;
			}
			
			// Each element is unboxed to Vector3, so the list must hold only Vector3 values or the
			// cast throws.
			vectorPath = path.Value.ConvertAll<Vector3>(c=> (Vector3)c);
			// Resetting the index makes every entry into the state start again from the first
			// waypoint.
			currentWaypoint = 0;
			
			transform=controller == null ? rigidbody.transform : controller.transform;	// cache transform as directly accessing component properties is expensive
		}
		
		public override void OnUpdate()
		{

			if (controller == null && rigidbody == null)
			{
				Debug.LogWarning("Move requires a CharacterController on the game object.");
				Finish();
				return;
			}
			
			// After the last waypoint the action finishes.
			if (path == null || vectorPath.Count <= currentWaypoint)	//The list path is null or the count is over.
			{
				Finish();
				return;
			}
			
			//Direction to the next waypoint
			Vector3 next = vectorPath[currentWaypoint];
			Vector3 dir = next-transform.position;
			
			// LookRotation needs a non-zero vector, so rotation is skipped when already at the
			// waypoint.
			if (dir != Vector3.zero) 
			{
			
				//Remove the Y-component of the vector so the direction is only along the XZ-Axis
				dir.y = 0;
				
				Quaternion rotation = Quaternion.LookRotation (dir);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * turnSpeed.Value);
				
			}
			
			// After normalizing, the direction has length 1, or stays zero, so multiplying by
			// speed gives units per second; for example, (3,0,4) becomes (0.6,0,0.8), then (3,0,4)
			// at speed 5.
			dir = dir.normalized;	// make sure its normalised
			
			// calculate movespeed
			dir *= speed.Value ;
			
			
			// SimpleMove takes a velocity and applies the frame time itself. The Rigidbody branch
			// scales by Time.deltaTime because MovePosition takes an absolute target position.
			if (controller != null)
			{
				// Move the controller
				controller.SimpleMove (dir);
		
				if (!controller.isGrounded) 	// make sure its on the ground
				{
					// With gravity pointing down (negative y), this pushes the controller down by
					// the gravity magnitude times the frame time.
					controller.Move (Vector3.down * -Physics.gravity.y * Time.deltaTime);
				}
				
			}
			else 
				rigidbody.MovePosition(transform.position + dir * Time.deltaTime);
			
			// Matching heights makes the threshold test measure only horizontal distance; a
			// waypoint 0.3 away on XZ but 2 units above still counts as reached with threshold
			// 0.5.
			next.y = transform.position.y;
			if (Vector3.Distance (transform.position,next) < threshold.Value)
				currentWaypoint++;

			
		}
	}
}
