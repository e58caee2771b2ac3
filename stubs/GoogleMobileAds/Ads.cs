// Stand-in for the mobile ad SDK: each ad shows as a log line and reports being watched to the end at once; no network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class BannerView {
		readonly string position;

		// A banner shows as soon as it has loaded.
		public BannerView (string position) {
			this.position = position;
			Show ();
		}

		public void Show () { Debug.Log ("ad: " + position + " banner shown"); }

		public void Hide () { Debug.Log ("ad: " + position + " banner hidden"); }
	}

	public class InterstitialAd {
		public event Action OnAdClosed;

		public void Show () {
			Debug.Log ("ad: interstitial shown");
			OnAdClosed?.Invoke ();
		}
	}

	public class RewardBasedVideoAd {
		public event Action OnAdRewarded;

		public void Show () {
			Debug.Log ("ad: rewarded video shown");
			OnAdRewarded?.Invoke ();
		}
	}
}
