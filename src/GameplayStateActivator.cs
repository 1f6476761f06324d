/*
 * Gates a ScoringObject behind a store purchase. When the player enters the trigger and the
 * unlocking item is not bought, a purchase popup opens for the trial item if it still has trial
 * time, otherwise for the unlocking item, and activation is deferred. A successful purchase of
 * either item while the player is still inside then activates the scoring object for the player.
 * Leaving the trigger cancels the deferred activation.
 */
using UnityEngine;

[RequireComponent(typeof(ScoringObject))]
public class GameplayStateActivator : MonoBehaviour {
	
	ScoringObject scoringObject;
	public StoreItem unlockingStoreItem;
	public StoreItemTrial trialStoreItem;
	/// <summary>
	/// Set true in Start only when an unlocking item exists; after that it is cleared only when an
	/// entry finds that item bought.
	/// </summary>
	bool isLocked = false;
	bool activateLater = false;
	
	void OnEnable() {
		GameRoot.Store.onPurchaseSuccessful += HandleonPurchaseSuccessful;
	}

	void HandleonPurchaseSuccessful (string productId)
	{
		
		Debug.Log("GameplatStateActivator > handle pruchase: "+productId);
		
		if ((unlockingStoreItem!=null && productId == unlockingStoreItem.itemId) || (trialStoreItem!=null && productId==trialStoreItem.itemId)) {
			if (activateLater) {
				Debug.Log("GameplayStateActivator > item bought, activate now!");
				scoringObject.ActivateScoringObject(GameRoot.Player.gameObject, GameRoot.Player.position);
			}
		}
	}
	
	void OnDisable() {
		GameRoot.Store.onPurchaseSuccessful -= HandleonPurchaseSuccessful;
	}

	// Use this for initialization
	void Start () {
		scoringObject = GetComponent<ScoringObject>();
		scoringObject.activateByPlayerAction = true;
		if (unlockingStoreItem==null)
			isLocked = false;
		else
			isLocked = true;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag!=Config.PlayerTag) return;
		if (isLocked && unlockingStoreItem!=null) {
			if (unlockingStoreItem.isBought) {
				isLocked = false;
			}
			else {
				
				if (trialStoreItem!=null && trialStoreItem.trialTimeLeft > 0) {
					Debug.Log("GameplayStateActivator > trial lock");
					
					GameRoot.UI.PurchaseWithPopup(trialStoreItem);
					activateLater = true;
					return;
				}
				Debug.Log("GameplayStateActivator > iap lock");
				GameRoot.UI.PurchaseWithPopup(unlockingStoreItem);
				activateLater = true;
				return;
				
			}
		}
		Debug.Log("GameplayStateActivator > activate now!");
		scoringObject.ActivateScoringObject(other.gameObject, other.transform.position);
	}
	
	void OnTriggerExit(Collider other) {
		
		activateLater = false;
		
	}
}
