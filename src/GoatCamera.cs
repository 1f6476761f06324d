using UnityEngine;

/// <summary>
/// The game camera: stays distance behind and height above its target, looking at it, easing
/// there (smoothCamera) or at once. Locked it stays put (previews, cutscenes, end of game).
/// </summary>
public class GoatCamera : MonoBehaviour {
	public Transform target;
	public float distance = 8;
	public float height = 4;
	public float lookHeight = 1;
	public bool smoothCamera = true;
	/// <summary>
	/// Share of the way to the wanted position covered per second while smooth.
	/// </summary>
	public float damping = 3;
	/// <summary>
	/// Degrees per second around the target while spinning.
	/// </summary>
	public float spinSpeed = 30;

	bool locked;
	bool spinning;
	float yaw;

	public void Lock () {
		locked = true;
	}

	/// <summary>
	/// Hands the camera back from a preview animation and follows again, behind the target.
	/// </summary>
	public void Unlock () {
		if (animation != null) animation.Stop();
		locked = false;
		spinning = false;
	}

	/// <summary>
	/// Circles the target (the end-of-game celebration) until unlocked.
	/// </summary>
	public void Spin () {
		if (target != null) yaw = target.eulerAngles.y;
		locked = false;
		spinning = true;
	}

	public void InstantUpdate () {
		if (target == null) return;
		if (!spinning) yaw = target.eulerAngles.y;
		Follow(1);
	}

	void LateUpdate () {
		if (locked || target == null) return;
		yaw = spinning ? yaw + spinSpeed * Time.deltaTime : target.eulerAngles.y;
		Follow(smoothCamera ? Mathf.Clamp01(damping * Time.deltaTime) : 1);
	}

	void Follow (float t) {
		Vector3 wanted = target.position + Quaternion.Euler(0, yaw, 0) * Vector3.back * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, t);
		transform.LookAt(target.position + Vector3.up * lookHeight);
	}
}
