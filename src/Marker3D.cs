/*
 * Keeps a UI widget over a 3D target on screen and scales and tints it by the target's distance
 * from the camera that renders it. Each frame, Update projects the target to viewport space
 * through its layer's camera, then back into world space through this widget's layer camera. It
 * shows or hides the widget and its child widgets by range, and lerps size and color between
 * startDistance and endDistance. The last measured distance is exposed through distanceToTarget.
 */
using UnityEngine;

[RequireComponent (typeof(UIWidget))]
public class Marker3D : MonoBehaviour
{
	public Transform targetTransform;
	
	public float startDistance = 100.0f;
	public float endDistance = 200.0f;
	public float minSize = 0.3f;
	public Vector2 size = Vector2.zero;
	
	public Color startColor = Color.white;
	public Color endColor = Color.white;
	
	private UIWidget widget;
	
	private float targetDistance;
	
	public bool inverseSize = false;
	
	void OnEnable()
	{
		widget = GetComponent<UIWidget>();
		// A size left at zero takes the widget's own dimensions as the full-size reference that
		// Update scales down.
		if(size.x == 0 && size.y == 0)
		{
			size = new Vector2(widget.width, widget.height);
		}
		targetDistance = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reset first so distanceToTarget reads 0 whenever the frame returns early without a
		// target.
		targetDistance = 0;
		
		// if target transform is null, return
		if(targetTransform == null)
		{
			return;
		}

		// get the camera
		Camera targetCamera = NGUITools.FindCameraForLayer(targetTransform.gameObject.layer);
		Camera ourCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		
		Vector3 targetViewportPos = targetCamera.WorldToViewportPoint(targetTransform.position);
		Vector3 targetWorldPos = ourCamera.ViewportToWorldPoint(targetViewportPos);
		
		float distance = Vector3.Distance(targetCamera.transform.position, targetTransform.position);
		
		// Negative z means the target is behind the camera. The widget is shown only for distances
		// above startDistance and up to endDistance; it is hidden at or inside startDistance too,
		// though position, size and color are still updated below.
		if(targetViewportPos.z < 0 || distance > endDistance || distance <= startDistance)
		{
			//turn off the object
			if (widget.enabled)
			{
				Hide();
			}
		}
		else
		{
			//turn on
			if (!widget.enabled)
			{
				Show();
			}
		}
		
		//always set z to 0
		targetWorldPos.z = 0;
		
		transform.position = targetWorldPos;
		
		// 1 at or inside startDistance, 0 at or beyond endDistance, linear between. With the
		// defaults 100 and 200, a distance of 150 gives (200-150)/100 = 0.5.
		float distanceLerp = Mathf.Clamp01(distance <= startDistance ? 1 : distance >= endDistance ? 0 : (endDistance-distance)/(endDistance-startDistance));
		
		// Maps the lerp into [minSize, 1]. With minSize 0.3 and lerp 0.5, sizeLerp is 0.3 +
		// 0.5*0.7 = 0.65, so a 100x40 reference becomes 65x26. inverseSize makes far targets large
		// instead of small.
		float sizeLerp = minSize + (inverseSize ? (1-distanceLerp) :  distanceLerp) * (1-minSize);
		widget.SetDimensions(
			Mathf.RoundToInt(size.x * sizeLerp),
			Mathf.RoundToInt(size.y * sizeLerp)
		);
		// A lerp of 1 gives startColor (near) and 0 gives endColor (far).
		widget.color = Color.Lerp(endColor, startColor, distanceLerp);
		
		targetDistance = distance;
	}
	
	/// <summary>
	/// Read-only in effect, since the setter discards its value.
	/// </summary>
	public float distanceToTarget
	{
		get
		{
			return targetDistance;
		}
		set
		{
		}
	}

	public void Hide()
	{
		widget.enabled = false;
		// GetComponentsInChildren also returns this object's own widget and skips inactive
		// children.
		System.Array.ForEach(gameObject.GetComponentsInChildren<UIWidget>(), delegate(UIWidget childWidget) { childWidget.enabled = false; });
	}
	
	public void Show()
	{
		widget.enabled = true;
		System.Array.ForEach(gameObject.GetComponentsInChildren<UIWidget>(), delegate(UIWidget childWidget) { childWidget.enabled = true; });
	}
}
