/*
 * Test store handler that answers StoreManager at once with no real store: the product list loads
 * or fails at random, and every purchase succeeds.
 */
using UnityEngine;

namespace IAP {
	public class IAPHandlerDebug : IAPHandlerBase {

		public override void LoadProductsList () {
			base.LoadProductsList();

			// Random.value lies between 0 and 1, so about 70% of loads fail and about 30% succeed.
			if (Random.value > 0.3f) {
				Debug.Log("IAPHandlerDebug > fail product list");
				_manager.ProductListFailed();
			} else {
				Debug.Log("IAPHandlerDebug > product list ready");
				_manager.ProductListReady();
			}
		}

        public override void Purchase(string itemId) {
            base.Purchase(itemId);
            Debug.Log("IAPHandlerDebug > purchase product: " + itemId);
            _manager.ProcessNewPurchase(itemId);
        }
	}
}
