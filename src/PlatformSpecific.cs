using UnityEngine;

/// <summary>
/// Platform specific.
/// This component should be a "toggle" script that will show or hidethe current gameobject
/// based on the platform specified or the opposite condition.
///
/// This way a UI component can define what platform switches its visibility
/// </summary>
public class PlatformSpecific : MonoBehaviour
{
    public RuntimePlatform platform;
    public bool show = true;

    void Awake()
    {
        // With show false the object is hidden on the named platform and shown on all others.
        if (Application.platform == platform)
        {
            gameObject.SetActive(show);
        }
        else
        {
            gameObject.SetActive(!show);
        }
    }
}
