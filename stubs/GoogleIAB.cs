// Stand-in for the Google Play billing plug-in, not the plug-in: no store is reached, and it answers unpaid.
// A purchase fails and the inventory lists no purchases, but for the ids a test itself puts in GoogleIAB.bought.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31 {
	public class GooglePurchase {
		public string productId;
		public override string ToString() => "GooglePurchase " + productId;
	}

	public class GoogleSkuInfo {
		public string productId;
		public override string ToString() => "GoogleSkuInfo " + productId;
	}

	public static class GoogleIABManager {
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
		internal static void purchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
	}

	public static class GoogleIAB {
		// the products marked bought; only a test adds to it
		public static HashSet<string> bought = new HashSet<string>();

		public static void init(string publicKey) { }

		public static void purchaseProduct(string productId, string developerPayload) {
			bool paid = bought.Contains(productId);
			Debug.Log("GoogleIAB: purchase of " + productId + (paid ? " paid" : " not paid"));
			if (paid)
				GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = productId });
			else
				GoogleIABManager.purchaseFailed("not paid: " + productId, 1);
		}

		public static void queryInventory(string[] productIds) {
			GoogleIABManager.queryInventorySucceeded(
				productIds.Where(bought.Contains).Select(id => new GooglePurchase { productId = id }).ToList(),
				productIds.Select(id => new GoogleSkuInfo { productId = id }).ToList());
		}
	}

	public static class Utils {
		// logs the object, a list item by item
		public static void logObject(object obj) {
			if (obj is IEnumerable items && !(obj is string)) {
				foreach (object item in items) Debug.Log(item);
			} else {
				Debug.Log(obj);
			}
		}
	}
}
