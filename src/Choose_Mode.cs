/*
 * Shows the mode screen with coin and level labels, and the banner ad when the ad object exists.
 * Career mode and free mode each store their choice in "FreeMode" and load the same loading scene.
 * Free mode stays locked while "BuyFreeMode" is 0 and must first be bought for 2500 coins.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Choose_Mode : MonoBehaviour {

	public Text CoinBox;
	public Text LevelT;
	public Text Amount;
	public Canvas Alert;
	public RawImage Lock;

	// Use this for initialization
	void Start () {

		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
		LevelT.text = PlayerPrefs.GetInt ("Level").ToString ();
		// The lock image and price are shown only while free mode is still unbought.
		if (PlayerPrefs.GetInt ("BuyFreeMode") == 0) {
			Lock.enabled = true;
			Amount.enabled = true;
		} else {
			Lock.enabled = false;
			Amount.enabled = false;
		}

		GameObject GO = GameObject.Find ("Mobile_AD");
		if (GO) {
			GoogleMobileAdsDemoScript AD = GO.GetComponent<GoogleMobileAdsDemoScript> ();

			AD.FreeCan.enabled = true;
			AD.ShowBannerAds ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();


	}

	public void Back_Click () {
		ClickSound ();

		Application.LoadLevel ("Choose_car");

		// Hides the banner that Start showed, when going back to the car screen.
		GameObject GO = GameObject.Find ("Mobile_AD");
		if (GO) {
			GoogleMobileAdsDemoScript AD = GO.GetComponent<GoogleMobileAdsDemoScript> ();
			AD.HideBannerAds ();
		}
	}
	public void CareerMode_Click () {
		ClickSound (); 

		PlayerPrefs.SetInt ("FreeMode", 0);
		Application.LoadLevel ("Loding...");
	}

	public void FreeMode_Click () {
		ClickSound ();

		// The mode flag is set before the purchase check, so it stays 1 even when the player
		// cannot afford it.
		PlayerPrefs.SetInt ("FreeMode", 1);
	
		if (PlayerPrefs.GetInt ("BuyFreeMode") == 0) {
			// Exactly 2500 coins is enough. A
			// successful purchase does not load the scene; the next tap does.
			if (PlayerPrefs.GetInt ("Total_Coin") >= 2500) {
				PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - 2500);
				PlayerPrefs.SetInt ("BuyFreeMode", 123445);
				Alert.enabled = false;
			} else {
				Alert.enabled = true;
			}
		}
		else {
			Application.LoadLevel ("Loding...");
		}
	}
	public void close_click (){
		ClickSound ();

		Alert.enabled = false;
	}

	private void ClickSound () {

		if (PlayerPrefs.GetInt ("sound1") != 1) {
			GameObject SOBJ = GameObject.Find ("forSound");
			if (SOBJ) {
				BGSound BS = SOBJ.GetComponent<BGSound> ();
				BS.BTEffect ();
			}
		}
	}
}
