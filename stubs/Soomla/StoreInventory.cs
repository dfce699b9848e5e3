// Stand-in for the Soomla store SDK: no purchase is ever paid; balances live in memory.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	public class StoreInventory {
		private static Dictionary<string, int> balances = new Dictionary<string, int>();

		public static void BuyItem (string itemId) {
			Debug.Log("StoreInventory: " + itemId + " not paid");
		}

		public static int GetItemBalance (string itemId) {
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		// Only tests call this.
		public static void GiveItem (string itemId, int amount) {
			balances[itemId] = GetItemBalance(itemId) + amount;
		}
	}
}
