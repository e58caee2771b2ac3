using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public Canvas FreeCan;

	// Coins paid for one free-coin ad, from the showroom or after a race.
	private const int FreeCoinReward = 500;

	private BannerView bannerView;
	private BannerView bannerTop;
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;

	void Awake () {
		DontDestroyOnLoad (this.gameObject);
	}

	void Start () {
		bannerView = new BannerView ("bottom");
		bannerTop = new BannerView ("top");
		interstitial = new InterstitialAd ();
		interstitial.OnAdClosed += HandleInterstitialClosed;
		rewardBasedVideo = new RewardBasedVideoAd ();
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	public void ShowBannerAds () {
		bannerView.Show ();
	}

	public void HideBannerAds () {
		bannerView.Hide ();
	}

	public void HideBannerTop () {
		bannerTop.Hide ();
	}

	public void Show_I () {
		interstitial.Show ();
	}

	public void Show_R () {
		rewardBasedVideo.Show ();
	}

	public void Free_Couin () {
		rewardBasedVideo.Show ();
	}

	/// <summary>
	/// Only the showroom's free-coin button sets FreeCoinClick to 1 before the interstitial; it
	/// pays once and marks today as used. Other closings pay nothing.
	/// </summary>
	void HandleInterstitialClosed () {
		if (PlayerPrefs.GetInt ("FreeCoinClick") == 1) {
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") + FreeCoinReward);
			PlayerPrefs.SetString ("FreeCoin_Day", DateTime.Now.DayOfWeek.ToString ());
			PlayerPrefs.SetInt ("FreeCoinClick", 0);
		}
	}

	/// <summary>
	/// A video asked for by Watch_Video (VideoClick 1) unlocks the chosen car; any other video
	/// pays the free-coin reward.
	/// </summary>
	void HandleRewardBasedVideoRewarded () {
		if (PlayerPrefs.GetInt ("VideoClick") == 1) {
			PlayerPrefs.SetInt (PlayerPrefs.GetInt ("MyCar") + "UnLock", 1);
			PlayerPrefs.SetInt ("VideoClick", 0);
		} else {
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") + FreeCoinReward);
		}
	}
}
