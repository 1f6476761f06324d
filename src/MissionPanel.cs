/*
 * Lists the missions of the selected map and tracks progress toward that map's unlockable loot
 * item. Show refreshes one MissionButton per mission, counts the missions with at least one star,
 * and passes that fraction to the regal panel. The loot is then shown as already bought, offered
 * for purchase with a store-success listener, or, once every mission is cleared, granted through
 * PurchaseAsVirtual.
 */
using UnityEngine;

public class MissionPanel : MenuPanel
{
    public UILabel titleLabel;

    public RegalPanel regalPanel;
    public PurchaseStoreItemButton unlockRegalButton;

    public MissionButton[] missionButtons;

    public UIButton purchaseEnergyButton;

    private StoreItem lootItem;

    public override void Show()
    {
        base.Show();

        Mission[] missions = GameRoot.Game.GetMissionsForMap(GameRoot.Game.selectedMapType);
        int len = missions.Length;
        int cleared = 0;

        // Buttons pair with missions by index, so missionButtons needs at least as many entries as
        // the map has missions; extra buttons stay untouched.
        for (int i = 0; i < len; ++i)
        {
            missionButtons[i].Refresh(missions[i]);
            if (missions[i].starCount > 0)
                cleared++;
        }

        // For example, 3 starred missions of 4 give 0.75. With no missions this is 0/0, NaN, which
        // fails the < 1 test below and takes the last branch.
        float chaseCleared = (float)cleared / (float)len;

        GameManager.UnlockableItemBinding unlockedItem = GameRoot.Game.GetUnlockableForMap(GameRoot.Game.selectedMapType);
        regalPanel.UpdateData(unlockedItem.ability, chaseCleared);

        lootItem = unlockedItem.item;
        if (unlockedItem.item.isBought)
        {
            LootItemUnlocked(true);
        }
        else if (chaseCleared < 1.0f)
        {
            unlockRegalButton.gameObject.SetActive(true);

            unlockRegalButton.storeItem = lootItem;

            // Subscribed only in this branch and removed in OnDisable.
            GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
        }
        else
        {
            // Every mission cleared: the item goes through PurchaseAsVirtual and the panel
            // animates the unlock, since instant is false.
            GameRoot.Store.PurchaseAsVirtual(unlockedItem.item);
            LootItemUnlocked();
        }
    }

    private void HandleonPurchaseSuccessful(string productId)
    {
        // Other purchases are ignored; only the current loot item's id unlocks it.
        if (productId == lootItem.itemId)
            LootItemUnlocked();
    }

    private void LootItemUnlocked(bool instant = false)
    {
        Debug.Log("MissionPanel > loot item unlocked: " + instant);
        unlockRegalButton.gameObject.SetActive(false);
        regalPanel.ShowComplete(instant);
    }

    public string questLootName
    {
        get
        {
            return lootItem.label;
        }
        // The setter discards its value.
        set
        { }
    }

    void OnDisable()
    {
        GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
    }
}
