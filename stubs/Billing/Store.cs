// Stand-in for the app store's in-app billing: it answers unpaid, so no purchase completes.
using System;
using UnityEngine;

namespace Billing {
	public static class Store {
		// Only a test's own call sets this; the program never does.
		public static bool Paid;

		public static void Purchase (string product, Action onPurchased) {
			if (Paid) {
				onPurchased ();
			} else {
				Debug.Log ("purchase " + product + " failed: unpaid");
			}
		}
	}
}
