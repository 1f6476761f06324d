/*
 * Shows locked or unlocked content depending on a store item. On enable it subscribes to purchase
 * events and unlocks if the item is already bought; a later purchase of the item's id also unlocks
 * it. ProcessState toggles the two object lists and may hide the whole GameObject, and a click
 * while locked opens the purchase popup for non-virtual items.
 */
using UnityEngine;

public class UnlockByStore : MonoBehaviour {
    public bool forceLocked;
    public GameObject[] showWhenLocked;
    public GameObject[] showWhenUnlocked;
    public UIWidget[] fadeOutWhenLocked;
    public StoreItem unlockingStoreItem;
    public bool hideWhenUnlocked;

    /// <summary>
    /// Only ever set to false here, so once unlocked, this component stays unlocked.
    /// </summary>
    private bool _locked = true;
	
	public bool isLocked {
        get { return _locked; }
    }
    
    void OnEnable() {
        GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
        CheckState();
        ProcessState();
    }

    void HandleonPurchaseSuccessful (string productId) {
        if (productId == unlockingStoreItem.itemId) {
            Debug.Log("UnlockableItem " + gameObject.name + " > unlock by -> " + unlockingStoreItem);
            _locked = false;
            ProcessState();
        }
    }

    void CheckState() {
        if (_locked == true && unlockingStoreItem.isBought == true) {
            Debug.Log("UnlockableItem " + gameObject.name + " > unlock by -> " + unlockingStoreItem);
            _locked = false;
        }
    }

    void ProcessState() {
        foreach (var o in showWhenLocked) {
            o.SetActive(_locked);
        }

        foreach (var o in showWhenUnlocked) {
            o.SetActive(!_locked);
        }

        if (hideWhenUnlocked == true && _locked == false) {
            // Deactivating the GameObject triggers OnDisable, which drops the purchase
            // subscription.
            gameObject.SetActive(false);
        }
    }

    void OnDisable() {
        GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
    }
    
    void OnClick() {
        if (_locked && !unlockingStoreItem.isVirtual) {
            GameRoot.UI.PurchaseWithPopup(unlockingStoreItem);
        }
    }

}
