/*
 * Weapon button that unlocks once the player's total stars reach starsRequired, checked each time
 * it is enabled. The locked state disables both the UIButton and the UIToggle and swaps the
 * optional locked and unlocked parts. A click selects the weapon in GameManager and sets the
 * toggle.
 */
using UnityEngine;

public class WeaponButton : MonoBehaviour
{
    public GameManager.WeaponType weaponType;
    public GameObject lockedPart;
    public GameObject unlockedPart;

    public int starsRequired;

    public UILabel lockedLabel;

    void OnEnable()
    {
        // Equal counts unlock; for example, 6 required with 6 stars total shows the unlocked
        // state.
        if (starsRequired <= GameRoot.Game.starsTotal)
        {
            UnlockedState();
        }
        else
        {
            LockedState();
        }

        // текст в заблокированной кнопке
        if (lockedLabel != null)
        {
            lockedLabel.text = "Need " + starsRequired + " {s}";
        }
    }

    void LockedState()
    {
        GetComponent<UIButton>().isEnabled = false;
        GetComponent<UIToggle>().enabled = false;

        if (lockedPart != null)
        {
            lockedPart.SetActive(true);
        }

        if (unlockedPart != null)
        {
            unlockedPart.SetActive(false);
        }
    }

    void UnlockedState()
    {
        GetComponent<UIButton>().isEnabled = true;
        GetComponent<UIToggle>().enabled = true;

        if (lockedPart != null)
        {
            lockedPart.SetActive(false);
        }

        if (unlockedPart != null)
        {
            unlockedPart.SetActive(true);
        }
    }

    void OnClick()
    {
        GameRoot.Game.SelectWeapon(weaponType);
        GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// WeaponSwitchPanel calls this to mark whether this button matches the selected weapon.
    /// </summary>
    public void Toggle(bool isToggled)
    {
        GetComponent<UIToggle>().value = isToggled;
    }
}
