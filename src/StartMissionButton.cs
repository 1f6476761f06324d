/*
 * Enables its button only while the game reports that a new mission can be played, and shows the
 * energy-short icon otherwise. When play is not possible on enable, it listens to onCanPlayChanged
 * and enables the button once play becomes possible. The listener is removed on disable.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class StartMissionButton : MonoBehaviour 
{
	public GameObject energyShortIcon;

    private void OnEnable()
    {
        bool canPlay = GameRoot.Game.canPlayNewMission;
        if (!canPlay)
        {
            GameRoot.Game.onCanPlayChanged += HandleCanPlayChanged;
            energyShortIcon.SetActive(true);
            GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            CanPlayNow();
        }

    }

    private void CanPlayNow()
    {
        energyShortIcon.SetActive(false);
        GetComponent<UIButton>().isEnabled = true;
    }

    void HandleCanPlayChanged()
    {
        // A change that still does not allow play leaves the button disabled; this handler never
        // disables it again.
        if (GameRoot.Game.canPlayNewMission)
        {
            CanPlayNow();
        }
    }

    private void OnDisable()
    {
        GameRoot.Game.onCanPlayChanged -= HandleCanPlayChanged;
    }
}
