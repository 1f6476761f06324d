// Stand-in for the vehicle physics library: a car body driven plainly by motor, brake, steer and gear inputs.
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarControl : MonoBehaviour {
	/// <summary>-1..1: reverse..forward throttle, 0..1 brake, -1..1 left..right steer; gear 0 is neutral (no drive).</summary>
	public float motorInput, brakeInput, steerInput;
	public int gearInput;
	public float maxSpeed = 20f, maxReverseSpeed = 5f, acceleration = 8f, braking = 20f, turnRate = 90f;

	/// <summary>Keeps the body's velocity along transform.forward: throttle speeds it up, brake slows it to a stop, and steering turns it (degrees per second at full lock, by the share of 5 m/s it moves at).</summary>
	void FixedUpdate() {
		Rigidbody body = rigidbody;
		if (body == null || body.isKinematic) return;
		float dt = Time.fixedDeltaTime;
		float speed = Vector3.Dot(body.velocity, transform.forward);
		if (gearInput != 0) speed += motorInput * acceleration * dt;
		speed = Mathf.MoveTowards(speed, 0f, brakeInput * braking * dt);
		speed = Mathf.Clamp(speed, -maxReverseSpeed, maxSpeed);
		transform.Rotate(0f, steerInput * turnRate * dt * Mathf.Clamp(speed / 5f, -1f, 1f), 0f);
		body.velocity = transform.forward * speed + Vector3.up * body.velocity.y;
	}
}
