/*
 * Default store handler whose methods do nothing; Init keeps the StoreManager that subclasses
 * report product list and purchase results to.
 */
using UnityEngine;

namespace IAP {
	public class IAPHandlerBase {
		protected StoreManager _manager;
		
		public virtual void Init (StoreManager manager) {
			_manager = manager;
		}
		
		public virtual void Disable () {}
		public virtual void PrepareProductList () {}
		public virtual void LoadProductsList () {}
		public virtual void RestorePurchases () {}
        public virtual void Purchase(string itemId) { }
	}
}
