/*
 * Purchase action component; StoreItem.Purchase runs Execute on each one on its GameObject, and
 * this default does nothing.
 */
using UnityEngine;

namespace IAP {
    public class IAPActionBase : MonoBehaviour {

        public virtual void Execute(StoreItem item) {

        }
    }
}
