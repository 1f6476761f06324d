// Stand-in for the StoreKit (iOS in-app purchase) plugin: a billing stand-in that answers unpaid.
using System;
using UnityEngine;

public static class StoreKitManager {
	public static event Action<string> OnPurchaseSuccess;
	public static event Action OnProductListReady;
	public static event Action OnProductListFailed;

	public static void productsLoadingFailureEvent(string error) {
		Debug.Log("StoreKitManager > product list failed: " + error);
		if (OnProductListFailed != null) OnProductListFailed();
	}

	internal static void productListReady() { if (OnProductListReady != null) OnProductListReady(); }

	internal static void purchaseSuccessful(string id) { if (OnPurchaseSuccess != null) OnPurchaseSuccess(id); }

	internal static void purchaseFailed(string id, string error) { Debug.Log("StoreKitManager > purchase of " + id + " failed: " + error); }
}

public static class StoreKitBinding {
	/// <summary>
	/// Test hook only, never set by game or host code: when true the next purchaseProduct succeeds (and the
	/// flag clears). Otherwise nothing is ever paid for.
	/// </summary>
	public static bool approveNextPurchaseForTest;

	/// <summary>Answers at once: the list is ready.</summary>
	public static void requestProductData(string[] productIdentifiers) { StoreKitManager.productListReady(); }

	public static void requestProductsList() { StoreKitManager.productListReady(); }

	/// <summary>Restores nothing.</summary>
	public static void restoreCompletedTransactions() { Debug.Log("StoreKitBinding > restore: nothing to restore"); }

	/// <summary>Never succeeds (purchase failed event) unless a test set approveNextPurchaseForTest.</summary>
	public static void purchaseProduct(string productIdentifier) {
		if (approveNextPurchaseForTest) {
			approveNextPurchaseForTest = false;
			StoreKitManager.purchaseSuccessful(productIdentifier);
		} else StoreKitManager.purchaseFailed(productIdentifier, "purchases are not available");
	}
}
