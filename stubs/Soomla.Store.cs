// Stands in for the Soomla.Store billing plug-in. No store is reached: every purchase answers unpaid.
using System;

namespace Soomla.Store {
	public static class SoomlaStore {
		public static bool Initialized;

		// Set by test code alone: then a purchase answers paid. Nothing else sets it.
		public static bool PaidByTest;

		public static void Initialize () {
			Initialized = true;
		}

		public static void BuyMarketItem (string productId, Action<bool> purchaseEnd) {
			purchaseEnd (PaidByTest);
		}
	}
}
