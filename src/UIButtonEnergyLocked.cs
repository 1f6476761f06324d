/*
 * Enables the attached button only when the game reports that a new mission can be played, and
 * shows the energy icon group otherwise. The state is refreshed on enable and on every can-play
 * change event; the handler is removed in OnDisable.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UIButtonEnergyLocked : MonoBehaviour
{
    public GameObject energyIconGroup;

    UIButton button;

    void OnEnable()
    {
        if (button == null)
        {
            // получаем из объекта
            button = GetComponent<UIButton>();
        }
        GameRoot.Game.onCanPlayChanged += HandleonCanPlayChanged;

        UpdateEnergy();
    }

    void HandleonCanPlayChanged()
    {
        UpdateEnergy();
    }

    void UpdateEnergy()
    {
        bool state = GameRoot.Game.canPlayNewMission;

        // отключаем кнопку
        button.isEnabled = state;

        // включаем группу иконок энергии
        energyIconGroup.SetActive(!state);
    }

    void OnDisable()
    {
        GameRoot.Game.onCanPlayChanged -= HandleonCanPlayChanged;
    }
}
