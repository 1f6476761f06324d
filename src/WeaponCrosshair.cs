/*
 * Places a crosshair marker in the world along a ranged weapon's aim and reports what the weapon
 * is locked onto. Init must run first to create the marker and store the weapon, mask and sprite
 * names. Show and Hide toggle the marker. Each LateUpdate sphere-casts from the weapon forward,
 * moves this object to the hit point or to full range, and swaps the sprite when a damage listener
 * is hit.
 */
using UnityEngine;

public class WeaponCrosshair : MonoBehaviour
{
	public DamageListener target{get; private set;}
    private brisaVik.Weapons.RangedWeapon weapon;
    private Marker3D crosshairMarker;
    private UISprite crosshairSprite;
    private LayerMask victimLayers;

    private string normalSprite = string.Empty;
    private string lockedSprite = string.Empty;

    private float raycastRadius = 0.2f;

    public void Init(brisaVik.Weapons.RangedWeapon targetWeapon, Marker3D crosshairMarkerPrefab, LayerMask targetVictimLayers, string normal, string locked)
    {
        weapon = targetWeapon;
        victimLayers = targetVictimLayers;
        crosshairMarker = GameRoot.UI.CreateMarkerFor(transform, crosshairMarkerPrefab);
        // The marker's end distance is one and a half times the weapon range, so a range of 20
        // gives 30.
        crosshairMarker.endDistance = weapon.range * 1.5f;
        crosshairSprite = crosshairMarker.GetComponent<UISprite>();
        normalSprite = normal;
        lockedSprite = locked;
    }

    public void Show()
    {
        if (crosshairMarker != null)
        {
            crosshairMarker.Show();
            crosshairMarker.enabled = true;
        }
    }
    public void Hide()
    {
        if (crosshairMarker != null)
        {
            crosshairMarker.Hide();
            crosshairMarker.enabled = false;
            target = null;
        }
    }

    private void LateUpdate()
    {
        if (crosshairMarker == null || !crosshairMarker.enabled)
            return;

        Transform weaponTransform = weapon.transform;
        var forward = weaponTransform.forward;
		var crosshairPos = weaponTransform.position + forward * weapon.range;
		RaycastHit hit;
		if (Physics.SphereCast(weaponTransform.position, raycastRadius, forward, out hit, weapon.range, victimLayers))
        {
			crosshairPos = hit.point;
            // A hit on a collider without a DamageListener leaves target null, so the normal
            // sprite shows while the crosshair still sits on the hit point.
            target = hit.collider.GetComponent<DamageListener>();
        }
        else
        {
            target = null;
        }
		
		transform.position = crosshairPos;
        crosshairSprite.spriteName = target == null ? normalSprite : lockedSprite;
    }

    public Vector3 position
    {
        get { return transform.position; }
    }

    void OnDisable()
    {
        GameRoot.UI.DestroyMarkerFor(transform);
    }
}
