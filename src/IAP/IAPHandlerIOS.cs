/*
 * Connects StoreManager to StoreKit on iOS. Init subscribes to purchase success, and Disable
 * removes that subscription. PrepareProductList collects ids from the manager's items, and
 * LoadProductsList must come after it because it sends that list and then waits for a one-shot
 * ready or failed event. Purchases and restores go straight to StoreKitBinding, and successful
 * purchases come back asynchronously through HandlePurchaseSuccess to
 * StoreManager.PurchaseSuccessful.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace IAP {
	public class IAPHandlerIOS : IAPHandlerBase {
		private List<string> productIds;

		public override void Init (StoreManager manager) {
			base.Init(manager);

			StoreKitManager.OnPurchaseSuccess += HandlePurchaseSuccess;
		}

		public override void Disable () {
			StoreKitManager.OnPurchaseSuccess -= HandlePurchaseSuccess;
		}

		public override void PrepareProductList () {
			productIds = new List<string>();

			foreach (StoreItem i in _manager._items) {
				if (i.isVirtual) continue;

				if (i.itemId != string.Empty) {
					productIds.Add(i.itemId);
				}
				
				// A discount id is requested as a product of its own, alongside the item id.
				if (i.discountId != string.Empty) {
					productIds.Add(i.discountId);
				}
			}
		}

		public override void LoadProductsList () {
			// Both handlers are added on every load, and whichever runs removes both. Only the
			// first result of a load reaches the manager, and repeated loads do not stack
			// subscriptions.
			StoreKitManager.OnProductListReady += HandleOnProductListReady;
			StoreKitManager.OnProductListFailed += HandleOnProductListFailed;
			
			try {
				StoreKitBinding.requestProductData (productIds.ToArray());
				StoreKitBinding.requestProductsList();
			} catch (Exception e) {
				StoreKitManager.productsLoadingFailureEvent(e.Message);
			}
		}

		private void HandleOnProductListFailed () {
			StoreKitManager.OnProductListReady -= HandleOnProductListReady;
			StoreKitManager.OnProductListFailed -= HandleOnProductListFailed;
			_manager.ProductListFailed();
		}

		private void HandleOnProductListReady () {
			StoreKitManager.OnProductListReady -= HandleOnProductListReady;
			StoreKitManager.OnProductListFailed -= HandleOnProductListFailed;
			_manager.ProductListReady();
		}

		public override void RestorePurchases () {
        	StoreKitBinding.restoreCompletedTransactions ();
		}

		public override void Purchase (string itemId) {
			StoreKitBinding.purchaseProduct (itemId);
		}

		private void HandlePurchaseSuccess (string productId) {
			_manager.PurchaseSuccessful(productId);
		}
	}
}
