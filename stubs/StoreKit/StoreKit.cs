// Stand-in for the StoreKit (iOS in-app purchase) plugin: a billing stand-in that answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitProduct {
	public string productIdentifier, title, description, price, currencySymbol = "$", formattedPrice;
}

public class StoreKitTransaction {
	public string productIdentifier, transactionIdentifier;
}

public static class StoreKitManager {
	public static event Action<string> OnPurchaseSuccess;
	public static event Action<string> OnPurchaseFailed;
	public static event Action OnProductListReady;
	public static event Action OnProductListFailed;
	public static event Action<List<StoreKitTransaction>> OnRestoreTransactionsFinished;
	/// <summary>The products of the last requestProductData.</summary>
	public static List<StoreKitProduct> products = new List<StoreKitProduct>();

	public static void productsLoadingFailureEvent(string error) {
		Debug.Log("StoreKitManager > product list failed: " + error);
		if (OnProductListFailed != null) OnProductListFailed();
	}

	internal static void productListReady() { if (OnProductListReady != null) OnProductListReady(); }

	internal static void purchaseSuccessful(string id) { if (OnPurchaseSuccess != null) OnPurchaseSuccess(id); }

	internal static void purchaseFailed(string id, string error) {
		Debug.Log("StoreKitManager > purchase of " + id + " failed: " + error);
		if (OnPurchaseFailed != null) OnPurchaseFailed(error);
	}

	internal static void restoreFinished() { if (OnRestoreTransactionsFinished != null) OnRestoreTransactionsFinished(new List<StoreKitTransaction>()); }
}

public static class StoreKitBinding {
	/// <summary>
	/// Test hook only, never set by game or host code: when true the next purchaseProduct succeeds (and the
	/// flag clears). Otherwise nothing is ever paid for.
	/// </summary>
	public static bool approveNextPurchaseForTest;

	/// <summary>Answers at once: every id asked for becomes a product with a placeholder title and price; the list is ready.</summary>
	public static void requestProductData(string[] productIdentifiers) {
		StoreKitManager.products.Clear();
		foreach (var id in productIdentifiers)
			StoreKitManager.products.Add(new StoreKitProduct { productIdentifier = id, title = id, description = id, price = "0.99", formattedPrice = "$0.99" });
		StoreKitManager.productListReady();
	}

	public static void requestProductsList() { StoreKitManager.productListReady(); }

	/// <summary>Restores nothing: the finished event comes with no transactions.</summary>
	public static void restoreCompletedTransactions() {
		Debug.Log("StoreKitBinding > restore: nothing to restore");
		StoreKitManager.restoreFinished();
	}

	/// <summary>Never succeeds (purchase failed event) unless a test set approveNextPurchaseForTest.</summary>
	public static void purchaseProduct(string productIdentifier) {
		if (approveNextPurchaseForTest) {
			approveNextPurchaseForTest = false;
			StoreKitManager.purchaseSuccessful(productIdentifier);
		} else StoreKitManager.purchaseFailed(productIdentifier, "purchases are not available");
	}
}
