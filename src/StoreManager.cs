/*
 * Buys a no-ads pack through Soomla's StoreInventory and reports whether any pack is owned.
 */
using UnityEngine;

namespace Soomla.Store.Battle360VR {
	public class StoreManager {
		// Pack 1 is the first item.
		private static string[] noAdsItems = { "no_ads_1", "no_ads_2", "no_ads_3", "no_ads_4" };

		public static void BuyNoAds (int pack) {
			// pack 4 reads index 3, the last item; a pack outside 1 to 4 throws
			// IndexOutOfRangeException.
			StoreInventory.BuyItem(noAdsItems[pack - 1]);
		}

		public static bool NoAdsBought {
			get {
				// True as soon as any pack's balance is above zero; false only when all four are
				// zero.
				for (int i = 0; i < noAdsItems.Length; i++) {
					if (StoreInventory.GetItemBalance(noAdsItems[i]) > 0) return true;
				}
				return false;
			}
		}
	}
}
