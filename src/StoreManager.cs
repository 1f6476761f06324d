/*
 * Handles in-app purchases for the inspector-listed items. Start re-applies one-time purchases
 * recorded in PlayerPrefs, then creates a debug, iOS or Android handler and initialises it with
 * this manager. Requests go to the handler, which reports back through ProductListReady,
 * ProductListFailed and PurchaseSuccessful. Every purchase, real or virtual, ends in
 * ProcessPurchase, which updates the item, records bought items and raises onPurchaseSuccessful.
 */
using UnityEngine;
using System.Collections;

public class StoreManager : MonoBehaviour {

	
	/// <summary>
	/// Inspector switches: resetIAP clears recorded purchases, buyAllIAP treats every one-time item
	/// as bought, and debugIAP selects the debug handler.
	/// </summary>
	public bool resetIAP;
	public bool debugIAP;
	public bool buyAllIAP;
	
	public delegate void PurchaseSuccessfulDelegate(string productId);
	
	public event PurchaseSuccessfulDelegate onPurchaseSuccessful;
	
	public delegate void SimpleDelegate();
	
	public event SimpleDelegate onProductListReady;
	
	public event SimpleDelegate onProductListFailed;
	
	public bool productListReady{
		get;private set;
	}
	
	bool askedRestorePurchase;
	
	public StoreItem[] _items;
	void Start()
	{
		Debug.Log ("StoreHelper > initializing");
		productListReady = false;
		string itemList = string.Empty;
		// Re-applied purchases go through ProcessPurchase and raise onPurchaseSuccessful during
		// Start, before the handler exists.
		foreach (StoreItem item in _items) {
			
			if(resetIAP){
				PlayerPrefs.SetInt("StoreHelper_"+item.itemId,0);
				item.Reset();
			}else if(PlayerPrefs.GetInt("StoreHelper_"+item.itemId) == 1 || buyAllIAP)
			{
				if(item.itemType == StoreItem.ItemType.OneTime){
					ProcessPurchase(item.itemId);
				}
			}
			itemList+= item.ToString()+"\n";
		}
		Debug.Log (string.Format("StoreManager > found {0} store items ...\n{1}",_items.Length,itemList));
		
		// debugIAP takes priority; every platform other than iPhone, the editor included, gets the
		// Android handler.
		if(debugIAP)
		{
			iapHandler = new IAP.IAPHandlerDebug();
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			iapHandler = new IAP.IAPHandlerIOS();
		}else{
			iapHandler = new IAP.IAPHandlerAndroid();
		}
		iapHandler.Init(this);
		
		if(buyAllIAP){
			Debug.LogWarning ("StoreHelper > all bought");
		}
		if(resetIAP){
			Debug.LogWarning ("StoreHelper > all purchases have been reset");
		}
	}
	
	
	IAP.IAPHandlerBase iapHandler;
	/// <summary>
	/// The result arrives later through ProductListReady or ProductListFailed, called by the
	/// handler.
	/// </summary>
	public void LoadProductList()
	{
		iapHandler.PrepareProductList();
		StartCoroutine(RequestProductsList());
	}
	
	IEnumerator RequestProductsList()
	{
		// Waits one fixed update so the request runs after the handler has prepared the list.
		yield return new WaitForFixedUpdate();
		Debug.Log ("StoreHelper > requesting products...");
		iapHandler.LoadProductsList();
	}

	/// <summary>
	/// Restores the purchase.
	/// </summary>
	public void RestorePurchase()
	{
		// Before the list is ready the restore is deferred: the flag is set and the list
		// requested, and ProductListReady calls this method again.
		if(productListReady){
			iapHandler.RestorePurchases();
		}else{
			askedRestorePurchase = true;
			LoadProductList();
		}
	}

	/// <summary>
	/// Matches either the regular or the discount id, first in array order.
	/// </summary>
	public StoreItem FindItemByID(string id)
	{
		foreach (StoreItem item in _items) {
			if(item.itemId==id||item.discountId==id){
				return item;
			}
		}
		return null;
	}
		
	void ProcessPurchase (string itemId)
	{
		Debug.Log("StoreHelper > new purchase {"+itemId+"}");
		
		StoreItem item = FindItemByID(itemId);
		
		if(item==null){
			Debug.LogWarning ("StoreHelper > item not found");
			return;
		}

		// The PlayerPrefs flag is written only when the item reports itself bought, under the id
		// passed in, which may be a discount id; the event fires either way.
		item.Purchase();
		
		if(item.isBought){
			PlayerPrefs.SetInt("StoreHelper_"+itemId,1);
		}
		
		if(onPurchaseSuccessful!=null){
			onPurchaseSuccessful(itemId);
		}
	}
	
	void OnDisable()
	{
		if(iapHandler!=null){
			iapHandler.Disable();
		}
	}

	public void Purchase(StoreItem item)
	{
		// Virtual items skip the store handler and are processed after one fixed update.
		if(item.isVirtual){
			StartCoroutine(PurchaseVirtualLater(item.itemId));
		}else{
			Purchase(item.itemId);
		}
	}
	/// <summary>
	/// Purchase the specified itemId.
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public void Purchase(string itemId)
	{
		iapHandler.Purchase(itemId);
	}
	
	/// <summary>
	/// Unlike Purchase, this processes the item immediately and regardless of isVirtual.
	/// </summary>
	public void PurchaseAsVirtual(StoreItem item){
		Debug.Log ("StoreHelper > purchase item as virtual "+item);
		ProcessPurchase(item.itemId);
	}
	
	IEnumerator PurchaseVirtualLater(string itemId){
		
		yield return new WaitForFixedUpdate();
		
		Debug.Log ("StoreHelper > purchase virtual item "+itemId);
		
		ProcessNewPurchase(itemId);
	}
	
	public void ProcessNewPurchase(string itemId)
	{
		ProcessPurchase(itemId);
	}
	
	/// <summary>
	/// Products the list failed.
	/// Called from IAP handler
	/// </summary>
	public void ProductListFailed()
	{
		productListReady = false;
		if(onProductListFailed!=null){
			onProductListFailed();
		}
	}
	
	/// <summary>
	/// Products the list ready.
	/// Called from IAP handler
	/// </summary>
	public void ProductListReady()
	{
		productListReady = true;
		if(onProductListReady!=null){
			onProductListReady();
		}
		
		// Completes a restore requested before the list was ready.
		if(askedRestorePurchase)
		{
			askedRestorePurchase = false;
			RestorePurchase();
		}
	}
	
	/// <summary>
	/// Purchases the successful.
	/// Called from IAP handler
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void PurchaseSuccessful(string productId)
	{
		ProcessPurchase(productId);
	}
}
