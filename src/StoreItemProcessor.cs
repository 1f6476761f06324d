/*
 * Runs a configured delegate when the store reports a successful purchase whose product id matches
 * a bound item's id.
 */
using UnityEngine;

public class StoreItemProcessor : MonoBehaviour {
    public StoreItemBinding[] storeItemActions;

    private void Start () {
        GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
    }

    private void HandleonPurchaseSuccessful (string productId) {
        foreach (var b in storeItemActions) {
            if (b.item.itemId == productId) {
                b.purchaseDelegate.Execute ();
                // Only the first matching binding runs; later bindings for the same item are
                // ignored.
                break;
            }
        }
    }

    [System.Serializable]
    public class StoreItemBinding {
        [SerializeField]
        public StoreItem item;
        [SerializeField]
        public EventDelegate purchaseDelegate;
    }
}
