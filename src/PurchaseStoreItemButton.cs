/*
 * Button that opens the purchase popup for its store item; if hideIfBought is set, it hides itself
 * when the item is already bought at Start.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class PurchaseStoreItemButton : MonoBehaviour {
	public StoreItem storeItem;
	public bool hideIfBought;

	private void Start () {
		if (hideIfBought && storeItem.isBought) {
			gameObject.SetActive(false);
		}
	}

	private void OnClick () {
		GameRoot.UI.PurchaseWithPopup(storeItem);
	}
}
