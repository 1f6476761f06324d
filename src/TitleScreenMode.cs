/*
 * Menu panel that, after the base Show, places the main camera exactly at cameraPoint's position
 * and rotation without animation.
 */
using UnityEngine;

public class TitleScreenMode : MenuPanel
{
    public Transform cameraPoint;
    private GameObject controlCamera;

    public override void Show()
    {
        base.Show();
        
        controlCamera = Camera.main.gameObject;
        controlCamera.transform.position = cameraPoint.position;
        controlCamera.transform.rotation = cameraPoint.rotation;
    }
}
