/*
 * Selects the configured weapon in GameManager when the ScoringObject on the same object raises
 * its activation event. The handler is added in OnEnable and removed in OnDisable, so a disabled
 * component does not react.
 */
using UnityEngine;

[RequireComponent(typeof(ScoringObject))]
public class ArmWeaponOnPickup : MonoBehaviour
{
    public GameManager.WeaponType weapon;

    void OnEnable()
    {
        ScoringObject score = GetComponent<ScoringObject>();
        if (score != null)
        {
            score.onObjectActivated += HandleonObjectActivated;
        }
    }

    void HandleonObjectActivated (ScoringObject self)
    {
        GameRoot.Game.SelectWeapon( weapon );
    }

    void OnDisable()
    {
        ScoringObject score = GetComponent<ScoringObject>();
        if (score != null)
        {
            score.onObjectActivated -= HandleonObjectActivated;
        }
    }
}
