/*
 * Shows a floating health bar over a DestroyableObject. On enable it subscribes to the object's
 * hit, health-change and destroyed events and asks the game UI for a marker. Each event shows the
 * bar with the current hp fraction and pushes back a hide deadline, and Update hides the bar once
 * that deadline passes. Without a GameRoot instance the component disables itself and makes no
 * marker. On disable the marker is released and the handlers are removed.
 */
using UnityEngine;

[RequireComponent(typeof(DestroyableObject))]
public class HealthIndicator : MonoBehaviour
{
    public Marker3D markerPrefab;

    private Marker3D marker;

    public bool showOnHit = true;
    public bool showOnHealthChange = true;
    public float hideTimeout = 3.0f;

    private DestroyableObject destroyable;
    private float hideTimer;

    void HandleonObjectDestroyed(DestroyableObject obj, GameObject source)
    {
        if (marker != null)
        {
            marker.Show();
            marker.GetComponent<UISlider>().value = 0.0f;
            hideTimer = Time.time + hideTimeout;
        }
    }

    void HandleonObjectHit(DestroyableObject obj, GameObject source)
    {
        // update the icon
        if (marker != null)
        {
            marker.Show();
            marker.GetComponent<UISlider>().value = destroyable.hp / destroyable.totalHp;
            hideTimer = Time.time + hideTimeout;
        }
    }

    void Update()
    {
        if (marker == null)
            return;
        if (showOnHit || showOnHealthChange)
        {
            // Hide is called on every frame after the deadline, not once. Each hit, health-change
            // or destroy event moves the deadline hideTimeout seconds ahead.
            if (Time.time > hideTimer)
            {
                marker.Hide();
            }
        }
    }

    void OnEnable()
    {
        destroyable = GetComponent<DestroyableObject>();
        if (showOnHit)
            destroyable.onObjectHit += HandleonObjectHit;
        if (showOnHealthChange)
            destroyable.onObjectHealthChanged += HandleonObjectHit;
        destroyable.onObjectDestroyed += HandleonObjectDestroyed;

        if (GameRoot.instance != null)
        {
            marker = GameRoot.UI.CreateMarkerFor(transform, markerPrefab);
            marker.GetComponent<UISlider>().value = destroyable.hp / destroyable.totalHp;
            marker.Hide();
        }
        else
        {
            // Turning the component off here stops Update, and the null marker keeps ClearMarker
            // from asking the UI to remove anything.
            enabled = false;
        }
    }

    void OnDisable()
    {
        ClearMarker();

        destroyable = GetComponent<DestroyableObject>();
        if (destroyable != null)
        {
            destroyable.onObjectHit -= HandleonObjectHit;
            destroyable.onObjectHealthChanged -= HandleonObjectHit;
            destroyable.onObjectDestroyed -= HandleonObjectDestroyed;
        }
    }

    void ClearMarker()
    {
        enabled = false;
        if (marker == null)
            return;
        if (GameRoot.instance != null)
            GameRoot.UI.DestroyMarkerFor(transform);
        marker = null;
    }
}
