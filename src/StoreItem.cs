/*
 * Describes a sellable item and applies a purchase: Purchase marks one-time items as bought, then
 * runs every IAPActionBase component on the same GameObject.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour {

    public enum ItemType {
        OneTime,
        Consumable
    }

	public string label;
	public bool isVirtual;
	public string itemIdFree;
	public string itemIdPro;
	public string discountId;
    public ItemType itemType;

	public StoreItem () {
		isBought = false;
	}

	/// <summary>
	/// The id used for matching products is always itemIdFree.
	/// </summary>
	public string itemId {
		get {
			return itemIdFree;
		}
	}

    public bool isBought { get; private set; }

	public override string ToString () {
		return string.Format ("[StoreItem: {3}, isBought={0}, itemID={1}, itemDiscountID={2}, virtual={4}, type={5}]", isBought, itemId, discountId, gameObject.name, isVirtual, itemType);
	}

    public virtual void Purchase() {
        // Consumables never set isBought, so they can be bought again.
        if (itemType == ItemType.OneTime) {
            isBought = true;
        }

        var actions = GetComponents<IAP.IAPActionBase>();
        foreach (var action in actions) {
            action.Execute(this);
        }
    }

    public virtual void Reset () {
        isBought = false;
    }
}
