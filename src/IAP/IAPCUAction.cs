/*
 * Two purchase actions run by StoreItem.Purchase: one refills the game's energy, the other grants
 * the abilities tied to the bought item.
 */
using UnityEngine;

namespace IAP {
    public class RefillEnergy : IAPActionBase {
        public override void Execute(StoreItem item) {
            GameRoot.Game.RefillEnergy();
        }
    }

    public class UnlockAbility : IAPActionBase {
        public override void Execute(StoreItem item) {
            // Every binding whose item id matches the bought item is granted, since the loop has
            // no break.
            foreach (GameManager.UnlockableItemBinding u in GameRoot.Game.unlockableItems) {
                if (u.item.itemId == item.itemId) {
                    GameRoot.Game.AddAbility(u.ability, null);
                }
            }

        }
    }

}
