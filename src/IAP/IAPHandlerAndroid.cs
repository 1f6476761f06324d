/*
 * Android store handler that inherits every no-op of IAPHandlerBase, so it only keeps the manager
 * passed to Init.
 */
using UnityEngine;

namespace IAP {
	public class IAPHandlerAndroid : IAPHandlerBase {
	}
}
