/*
 * A MissionButton whose widget floats over its mission marker in the 3D scene. It is projected
 * through the marker's layer camera and this widget's layer camera, as in Marker3D. Each Update
 * shrinks it from full size toward minSize and shifts it from startColor to endColor between
 * startDistance and endDistance.
 */
using UnityEngine;

public class MissionButton3D : MissionButton
{
	public MissionMarkerLink missionMarker;

    private UIWidget widget;
	
	public float startDistance = 100.0f;
	public float endDistance = 200.0f;
	public float minSize = 0.3f;
	public Vector2 size = Vector2.zero;
	
	public Color startColor = Color.white;
	public Color endColor = Color.white;
	
	#region MonoBehaviour methods
	void OnEnable()
	{
		widget = GetComponent<UIWidget>();
		// Size is taken from the widget's dimensions on every enable, so any size set in the
		// inspector is replaced.
		size = new Vector2(widget.width, widget.height);
	}

    private void Update()
    {
		Transform targetTransform = missionMarker.transform;
        Camera targetCamera = NGUITools.FindCameraForLayer(targetTransform.gameObject.layer);
        Camera ourCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        Vector3 targetViewportPos = targetCamera.WorldToViewportPoint(targetTransform.position);
        Vector3 targetWorldPos = ourCamera.ViewportToWorldPoint(targetViewportPos);

        float distance = Vector3.Distance(targetCamera.transform.position, targetTransform.position);

        // Behind the camera or beyond endDistance, the widget is made fully transparent rather
        // than disabled, and its position and size keep their last values.
        if (targetViewportPos.z < 0 || distance > endDistance)
        {
            widget.color = Color.clear;
            return;
        }

        targetWorldPos.z = 0;

        transform.position = targetWorldPos;

        // Inside startDistance the lerp is 1 and the widget keeps full size. At 175 with the
        // defaults, it is (200-175)/100 = 0.25, giving a size factor of 0.3 + 0.25*0.7 = 0.475.
        float distanceLerp = Mathf.Clamp01(distance <= startDistance ? 1 : distance >= endDistance ? 0 : (endDistance - distance) / (endDistance - startDistance));

        float sizeLerp = minSize + distanceLerp * (1 - minSize);
        widget.SetDimensions(
            Mathf.RoundToInt(size.x * sizeLerp),
            Mathf.RoundToInt(size.y * sizeLerp)
        );
        widget.color = Color.Lerp(endColor, startColor, distanceLerp);
    }
	#endregion
}
