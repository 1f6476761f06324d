/*
 * Keeps a row of WeaponButtons toggled to match GameManager's selected weapon, refreshing at Start
 * and on each weapon change, and shows the star total.
 */
using UnityEngine;
using System;

public class WeaponSwitchPanel : MonoBehaviour
{
    public WeaponButton[] weapons;
    public UILabel starsLabel;

    void OnEnable()
    {
        GameRoot.Game.onWeaponChanged += HandleonWeaponChanged;

        if (starsLabel != null)
        {
            // The maximum counts three stars per mission; for example, 10 missions and 7 stars
            // show You have 7/30.
            starsLabel.text = "You have " + GameRoot.Game.starsTotal + "/" + (GameRoot.Game.missions.Length * 3) + " {s}";
        }
    }

	void Start ()
    {
        UpdateToggles();
	}

    void HandleonWeaponChanged()
    {
        UpdateToggles();
    }

    void UpdateToggles()
    {
        Array.ForEach(weapons, weapon => 
        {
            weapon.Toggle( weapon.weaponType == GameRoot.Game.selectedWeaponType);
        }
        );
    }

    void OnDisable()
    {
        GameRoot.Game.onWeaponChanged -= HandleonWeaponChanged;
    }
}
