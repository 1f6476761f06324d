/*
 * An on-screen joystick whose thumb follows the touch that pressed it, clamped to a circle with a
 * radius of half the background's width. The axis property gives the thumb offset as a vector
 * inside the unit circle and eases toward its target each fixed step. Enabling, disabling or
 * releasing recentres the thumb and sets the target to zero.
 */
using UnityEngine;

public class TouchJoystick : MonoBehaviour {

	public UIWidget back;
	public UIWidget thumb;

	Vector2 centerPoint;
	Vector2 size;

	public Vector2 axis {get; private set;}
	
	public float damping = 5f;
	
	Vector2 targetAxis;
	
	bool thumbDrag = false;
	
	float radius = 0;
	
	int touchID = -1;
	
	// Use this for initialization
	void Start () {
		
		axis = Vector2.zero;
		targetAxis = Vector2.zero;
		size = new Vector2(back.width, back.height);
		radius = size.x/2f;
		
	}
	
	void OnEnable () {
		OnThumbRelease();
	}
	
	void OnDisable() {
		OnThumbRelease();
	}
	
	void FixedUpdate() {
		
		if (thumbDrag) {
			
			// A touch id that no current finger has falls back to the mouse position, which also
			// covers editor testing.
			Vector2 screenPos = Input.mousePosition;
			for (int i = 0; i < Input.touchCount; i++)
				if (Input.GetTouch(i).fingerId == touchID)
					screenPos = Input.GetTouch(i).position;
			Vector3 pos = GetRelativeMousePosition(screenPos);
			float dist = pos.magnitude;
			if (dist > radius) {
				pos *= radius/dist;
			}
		
			thumb.transform.localPosition = pos;
			
			// Example: with radius 100, a touch at (200, 0) is clamped to (100, 0), giving a
			// target of (1, 0).
			targetAxis = new Vector2(pos.x/radius,pos.y/radius);
			
			
		}
		
		if (damping==0)
			axis = targetAxis;
		else
			axis = Vector2.Lerp(axis, targetAxis, damping * Time.fixedDeltaTime);
		
	}
	
	public void OnThumbPress() {
		thumbDrag = true;
		touchID = UICamera.currentTouchID;
	}
	
	public void OnThumbRelease() {
		thumbDrag = false;
		thumb.transform.localPosition = Vector3.zero;
		targetAxis = Vector2.zero;
	}
	
	Vector3 GetRelativeMousePosition(Vector2 screenPos) {
		var camera = NGUITools.FindCameraForLayer(gameObject.layer);
        var mousePoint = camera.ScreenToWorldPoint(screenPos);
        return back.transform.worldToLocalMatrix.MultiplyPoint3x4(mousePoint);
	}
	
}
