/*
 * Widens a UI sprite to match the selected player's maximum health. It recalculates on enable and
 * whenever player abilities change.
 */
using UnityEngine;

public class ResizableHealthBar : MonoBehaviour
{
    public UISprite healthBar;
    public int sizePerHeart = 10;

    void OnEnable()
    {
        if (GameRoot.instance == null)
        {
            return;
        }

        GameRoot.Game.onPlayerAbilitiesChanged += HandleonPlayerAbilitiesChanged;

        UpdateBar();
    }

    void OnDisable()
    {
        if (GameRoot.instance == null)
        {
            return;
        }

        GameRoot.Game.onPlayerAbilitiesChanged -= HandleonPlayerAbilitiesChanged;
    }

    void HandleonPlayerAbilitiesChanged(PlayerData player, GameManager.PlayerAbilities ability)
    {
        // в случае изменения показателя здоровья, масштабируем полоску здоровья
        UpdateBar();
    }

    void UpdateBar()
    {
        // One heart per 5 health. For example, max health 25 gives 5 hearts, and at 10 px per
        // heart the right anchor sits 50 px right of the left one. Fractions are kept until the
        // final rounding, so 27 health gives 54 px.
        float hearts = GameRoot.Game.selectedPlayer.CalculateMaxHealth() / 5f;
        Debug.Log("ResizableHealthBar > update with " + hearts + " hearts, total size: " + Mathf.RoundToInt(hearts * sizePerHeart) + "px");
        healthBar.rightAnchor.absolute = healthBar.leftAnchor.absolute + Mathf.RoundToInt(hearts * sizePerHeart);
    }
}
