using UnityEngine;

/// <summary>
/// Something that floats: inside a WaterVolume it gets water drag and a lift toward
/// Config.WaterLevel that grows with depth; on leaving, its own drag comes back.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class FloatInWater : MonoBehaviour {
	/// <summary>
	/// Upward acceleration per unit below the water level.
	/// </summary>
	public float lift = 15;

	bool floating;
	float drag;
	float angularDrag;

	public void StartFloating () {
		if (floating) return;
		floating = true;
		drag = rigidbody.drag;
		angularDrag = rigidbody.angularDrag;
		rigidbody.drag = Config.WaterDrag;
		rigidbody.angularDrag = Config.WaterAngularDrag;
	}

	public void EndFloating () {
		if (!floating) return;
		floating = false;
		rigidbody.drag = drag;
		rigidbody.angularDrag = angularDrag;
	}

	void FixedUpdate () {
		float depth = Config.WaterLevel - transform.position.y;
		if (floating && depth > 0)
			rigidbody.AddForce(Vector3.up * depth * lift, ForceMode.Acceleration);
	}
}
