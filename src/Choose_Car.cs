/*
 * Runs a car-selection screen whose state lives almost entirely in PlayerPrefs. "MyCar" holds the
 * index of the shown car, and every per-car key is built by adding that index before or after a
 * fixed name. Forword and Backword step through User_Car via ShowCar, which saves the new index
 * and refreshes the stat bars and prices; Car_Select then switches between the locked and unlocked
 * panels. A stat's plus button records which stat was picked and opens UpgradeAlert, and
 * UpgradeYesClick sends the choice to the matching upgrade method, which charges coins and raises
 * the stored level and bar. Ads and purchases go through an object found by the name "Mobile_AD".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Choose_Car : MonoBehaviour {

	public Canvas UpgradeAlert;
	public GameObject[] User_Car;
	/// <summary>
	/// Index into User_Car of the car now shown. ShowCar keeps it equal to the saved "MyCar" value.
	/// </summary>
	private int _Current;
	private int Current_ID;
	public Text CoinBox;
	public Image BreakFill;
	public Text BreakCoinText;
	public Text DetailUpgradeText;
	public Text CoinUpgradeext;
	public Image SpeedFill;
	public Text SpeedCoinText;
	public Image SteeringFill;
	public Text SteeringCoinText;

	private bool Brake;
	private bool Speed;
	private bool Steering;

	public Canvas LockAlert;
	public GameObject upgrade;
	public GameObject unlockall;

	public Canvas ADImg;

	public RawImage FreecoinImg;
	public Canvas UPMSG;

	public Canvas CarUn;
	public Text levelT;

	void Start () {
		
		UpgradeAlert.enabled = false;

		// Resetting "MyCar" to 0 makes the first ShowCarDetail read car 0's stats, which matches
		// _Current.
		_Current = 0;
		PlayerPrefs.SetInt ("MyCar", _Current);

		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
		ShowCarDetail ();

		// The ad object is looked up by name, so this screen still works without it. When it is
		// found, its FreeCan canvas is switched on.
		GameObject GO = GameObject.Find ("Mobile_AD");
		if (GO) {
			GoogleMobileAdsDemoScript AD = GO.GetComponent<GoogleMobileAdsDemoScript> ();

			AD.FreeCan.enabled = true;
		}
	}

	/// <summary>
	/// Reads each stat's bar and level for the current car. A level equal to the car's stored
	/// maximum (for example the key "2SpeedLevel") shows the max label. Any other level shows the
	/// next level's price, 300 times (level + 1), so level 2 shows 900.
	/// </summary>
	void ShowCarDetail () {
		SpeedFill.fillAmount = PlayerPrefs.GetFloat ("CarSpeed" + PlayerPrefs.GetInt ("MyCar"));
		BreakFill.fillAmount = PlayerPrefs.GetFloat ("CarBrake" + PlayerPrefs.GetInt ("MyCar"));
		SteeringFill.fillAmount = PlayerPrefs.GetFloat ("CarSteering" + PlayerPrefs.GetInt ("MyCar"));


		int speedLevel = PlayerPrefs.GetInt ("CarSpeedLevel" + PlayerPrefs.GetInt ("MyCar"));

		if(speedLevel == PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SpeedLevel")){
			SpeedCoinText.text = "Max.";
		}
		else {
			int speedCoin = 300 * (speedLevel+1);
			SpeedCoinText.text = speedCoin.ToString ();

		}

		int BrakeLevel = PlayerPrefs.GetInt ("CarBrakeLevel" + PlayerPrefs.GetInt ("MyCar"));
		if(BrakeLevel == PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "BrakeLevel")){
			BreakCoinText.text = "Max";
		}
		else {
			int BrakeCoin = 300 * (BrakeLevel+1);
			BreakCoinText.text = BrakeCoin.ToString ();

		}

		int SteeringLevel = PlayerPrefs.GetInt ("CarSteeringLevel" + PlayerPrefs.GetInt ("MyCar"));

		if( SteeringLevel == PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SteeringLevel")){
			SteeringCoinText.text = "Max";
		}
		else {
			int steeringCoin = 300 * (SteeringLevel+1);
			SteeringCoinText.text = steeringCoin.ToString ();

		}
	}

	/// <summary>
	/// Each plus handler records which stat was picked for UpgradeYesClick. It opens the confirm
	/// dialog only while the stat is below the car's maximum, and it copies the price label set by
	/// ShowCarDetail into the dialog.
	/// </summary>
	public void BrakePlusClick () {
		Brake = true;
		Steering = false;
		Speed = false;

		int BrakeLevel = PlayerPrefs.GetInt ("CarBrakeLevel" + PlayerPrefs.GetInt ("MyCar"));

		if(BrakeLevel < PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "BrakeLevel")){
			UpgradeAlert.enabled = true;
		}

		DetailUpgradeText.text = "Brake :";
		CoinUpgradeext.text = BreakCoinText.text;
	}

	public void SteeringPlusClick () {
		ClickSound ();

		Steering = true;
		Speed = false;
		Brake = false;

		int SteeringLevel = PlayerPrefs.GetInt ("CarSteeringLevel" + PlayerPrefs.GetInt ("MyCar"));

		if( SteeringLevel < PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SteeringLevel")){
			UpgradeAlert.enabled = true;
		}

		DetailUpgradeText.text = "Steering:";
		CoinUpgradeext.text = SteeringCoinText.text;
	}

	public void SpeedPlusClick () {
		ClickSound ();

		Speed = true;
		Steering = false;
		Brake = false;
		int speedLevel = PlayerPrefs.GetInt ("CarSpeedLevel" + PlayerPrefs.GetInt ("MyCar"));

		if(speedLevel < PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SpeedLevel")){
			UpgradeAlert.enabled = true;
		}

		DetailUpgradeText.text = "Speed:";
		CoinUpgradeext.text = SpeedCoinText.text;
	}

	/// <summary>
	/// Only the stat flagged by the last plus click is upgraded. Afterwards the dialog closes and
	/// the coin label is reread from storage.
	/// </summary>
	public void UpgradeYesClick () {
		ClickSound ();
		if (Brake) {
			UpgradeBrakeClick();
		}
		else if (Speed) {
			UpgradeSpeedClick();
		} 
		else if (Steering) {
			UpgredSteering();
		}

		UpgradeAlert.enabled = false;
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
	}

	/// <summary>
	/// Charges 300 times the new level, which is the same figure ShowCarDetail displayed. For
	/// example, from level 2 the new level is 3 and the cost is 900. If the step would pass the
	/// car's maximum, the method returns with nothing changed.
	/// </summary>
	public void UpgradeBrakeClick () {
		ClickSound ();

		int BrakeLevel = PlayerPrefs.GetInt ("CarBrakeLevel" + PlayerPrefs.GetInt ("MyCar"));
		BrakeLevel++;

		if(BrakeLevel > PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "BrakeLevel")){
			return;
		}

		// The level and bar are saved before the coins are taken. With too few coins nothing is
		// stored and the UPMSG canvas is shown instead.
		if (PlayerPrefs.GetInt ("Total_Coin") >= BrakeLevel * 300) {
			PlayerPrefs.SetInt ("CarBrakeLevel" + PlayerPrefs.GetInt ("MyCar"), BrakeLevel);

			float brake = PlayerPrefs.GetFloat ("CarBrake" + PlayerPrefs.GetInt ("MyCar"));
			// Each level adds 0.12 to the bar, capped at 1. For example, 0.5 becomes 0.62 and 0.95
			// becomes 1.
			brake = brake + 0.12f;
			if (brake >= 1) {
				brake = 1;
			}
			PlayerPrefs.SetFloat ("CarBrake" + PlayerPrefs.GetInt ("MyCar"), brake);
			BreakFill.fillAmount = PlayerPrefs.GetFloat ("CarBrake" + PlayerPrefs.GetInt ("MyCar"));
						
			// Once bought, the label shows either the max text or the next price, 300 times (new
			// level + 1).
			if(BrakeLevel == PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "BrakeLevel")){
				BreakCoinText.text = "Max.";
			}
			else {
				int BrakeCoin = 300 * (BrakeLevel + 1);
				BreakCoinText.text = BrakeCoin.ToString ();

			}
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - BrakeLevel * 300);
		} else {
			UPMSG.enabled = true;
		}
	}

	/// <summary>
	/// Follows the same steps and pricing as UpgradeBrakeClick, applied to the speed keys.
	/// </summary>
	public void UpgradeSpeedClick () {
		ClickSound ();

		int speedLevel = PlayerPrefs.GetInt ("CarSpeedLevel" + PlayerPrefs.GetInt ("MyCar"));
		speedLevel++;

		if(speedLevel > PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SpeedLevel")){
			return;
		}

		if (PlayerPrefs.GetInt ("Total_Coin") >= speedLevel * 300) {
			PlayerPrefs.SetInt ("CarSpeedLevel" + PlayerPrefs.GetInt ("MyCar"), speedLevel);

			float speed = PlayerPrefs.GetFloat ("CarSpeed" + PlayerPrefs.GetInt ("MyCar"));
			speed = speed + 0.12f;
			if (speed >= 1) {
				speed = 1;
			}
			PlayerPrefs.SetFloat ("CarSpeed" + PlayerPrefs.GetInt ("MyCar"), speed);
			SpeedFill.fillAmount = PlayerPrefs.GetFloat ("CarSpeed" + PlayerPrefs.GetInt ("MyCar"));


			if(speedLevel == PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SpeedLevel")){
				SpeedCoinText.text = "Max.";
			}
			else {
				int speedCoin = 300 * (speedLevel + 1);
				SpeedCoinText.text = speedCoin.ToString ();

			}
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - speedLevel * 300);
		} else {
			UPMSG.enabled = true;
		}
	}

	/// <summary>
	/// Follows the same steps and pricing for the steering keys, and also logs the new bar value,
	/// the new level and the car's maximum.
	/// </summary>
	public void UpgredSteering () {
		int SteeringLevel = PlayerPrefs.GetInt ("CarSteeringLevel" +  PlayerPrefs.GetInt ("MyCar"));
		SteeringLevel++;

		if(SteeringLevel > PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SteeringLevel")){
			return;
		}

		if (PlayerPrefs.GetInt ("Total_Coin") >= SteeringLevel * 300) {
			PlayerPrefs.SetInt ("CarSteeringLevel" + PlayerPrefs.GetInt ("MyCar"), SteeringLevel);

			float steering = PlayerPrefs.GetFloat ("CarSteering" + PlayerPrefs.GetInt ("MyCar"));
			steering = steering + 0.12f;
			if (steering >= 1) {
				steering = 1;
			}
			Debug.Log (steering);
			Debug.Log (SteeringLevel);
			Debug.Log (PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SteeringLevel"));
			PlayerPrefs.SetFloat ("CarSteering" + PlayerPrefs.GetInt ("MyCar"), steering);
			SteeringFill.fillAmount = PlayerPrefs.GetFloat ("CarSteering" + PlayerPrefs.GetInt ("MyCar"));

			if( SteeringLevel == PlayerPrefs.GetInt(PlayerPrefs.GetInt ("MyCar") + "SteeringLevel")){
				SteeringCoinText.text = "Max.";
			}
			else {
				int steeringCoin = 300 * (SteeringLevel+1);
				SteeringCoinText.text = steeringCoin.ToString ();

			}
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - SteeringLevel * 300);
		} else {
			UPMSG.enabled = true;
		}
	}

	/// <summary>
	/// Refreshing every frame picks up coin totals that change outside this class.
	/// </summary>
	void Update () {
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
	}
	public void close_upgre () {
		UPMSG.enabled = false;
	}

	public void Back_Click () {
		ClickSound ();

		Application.LoadLevel ("Splce_Scrren");
	}

	public void Play_Click () {
		ClickSound ();

		// A car whose "<index>UnLock" value is not 1 cannot start a game; the tap does nothing.
		if (PlayerPrefs.GetInt (PlayerPrefs.GetInt ("MyCar") + "UnLock") == 1) {
			Application.LoadLevel ("Choose_mode");
		}
	}

	/// <summary>
	/// Car_Select must run after ShowCar, because it reads the "MyCar" value that ShowCar has just
	/// saved.
	/// </summary>
	public void Forword () {
		ClickSound ();

		Current_ID++;
		ShowCar (_Current + 1);
		Car_Select ();

	}

	public void Backword () {
		ClickSound ();

		Current_ID--;
		ShowCar (_Current - 1);
		Car_Select ();

	}
	/// <summary>
	/// Indices outside the list wrap around: -1 becomes the last car, and User_Car.Length becomes
	/// 0. The previous car is hidden before _Current changes, so it is always the old object that
	/// gets turned off.
	/// </summary>
	public void ShowCar (int ID) {
		if (ID < 0) {
			ID = User_Car.Length - 1;
		} else if (ID > (User_Car.Length - 1)) {
			ID = 0;
		}

		User_Car [_Current].SetActive (false);
		_Current = ID;
		User_Car [_Current].SetActive (true);

		PlayerPrefs.SetInt ("MyCar", ID);
		ShowCarDetail ();
	}
	
	public void upgradeNoClick () {
		ClickSound ();

		UpgradeAlert.enabled = false;
	}

	/// <summary>
	/// A locked car shows the lock alert and the unlock-all button. An unlocked car shows the
	/// upgrade controls instead.
	/// </summary>
	public void Car_Select () {
		if (PlayerPrefs.GetInt (PlayerPrefs.GetInt ("MyCar") + "UnLock") == 1) {
			LockAlert.enabled = false;
			upgrade.SetActive (true);
			unlockall.SetActive (false);
		} else {
			LockAlert.enabled = true;
			upgrade.SetActive (false);
			unlockall.SetActive (true);
		}
	}

	public void Watch_Video () {
		ClickSound ();

		// If the saved "unlockLevel" has reached the car's "CarUnlock<index>" requirement, this
		// sets "VideoClick" to 1 and calls Show_R on the ad object. Otherwise it opens CarUn and
		// shows the required level.
		if (PlayerPrefs.GetInt ("unlockLevel") >= PlayerPrefs.GetInt ("CarUnlock" + PlayerPrefs.GetInt ("MyCar"))) {
			
			GameObject GO = GameObject.Find ("Mobile_AD");
			if (GO) {
				PlayerPrefs.SetInt ("VideoClick", 1);
				GoogleMobileAdsDemoScript AD = GO.GetComponent<GoogleMobileAdsDemoScript> ();
				AD.Show_R ();
			}
		} else {
			CarUn.enabled = true;
			levelT.text = PlayerPrefs.GetInt ("CarUnlock" + PlayerPrefs.GetInt ("MyCar")).ToString ();
		}
	}

	public void CloswCarMsg () {
		ClickSound ();
		CarUn.enabled = false;
	}

	public void AD_Close () {
		ClickSound ();

		ADImg.enabled = false;
	}
		
	public void	Free_Couin () {
		// Compares today's weekday name, such as "Monday", with the stored "FreeCoin_Day". On a
		// different day it sets "FreeCoinClick" and calls Show_I; on the same day it opens ADImg.
		string dayOfWeek = System.DateTime.Now.DayOfWeek.ToString ();
		string day = PlayerPrefs.GetString ("FreeCoin_Day");

		if (dayOfWeek != day) {
			
			PlayerPrefs.SetInt ("FreeCoinClick", 1);
			GameObject GO = GameObject.Find ("Mobile_AD");
			if (GO) {
				GoogleMobileAdsDemoScript AD = GO.GetComponent<GoogleMobileAdsDemoScript> ();
				AD.Show_I ();
				// The coroutine is started by name so that Freecoin can stop itself by the same
				// name.
				StartCoroutine ("Freecoin");
			}
		} else {
			ADImg.enabled = true;
		}
	}

	/// <summary>
	/// Keeps the free-coin button disabled for 10 seconds, then enables it again.
	/// </summary>
	IEnumerator Freecoin () {
		FreecoinImg.GetComponent<Button> ().interactable = false;

		yield return new WaitForSeconds (10f);
		FreecoinImg.GetComponent<Button> ().interactable = true;

		StopCoroutine ("Freecoin");
	}
	void OnDisable () {
		// Overwrites the value 1 that Free_Couin stores with a different value whenever this
		// component is disabled.
		PlayerPrefs.SetInt ("FreeCoinClick", 12345);
	}

	/// <summary>
	/// Only car indices 1, 2 and 3 have a purchase call. Any other index, or a missing ad object or
	/// JalrolixInApp component, leads to no action apart from the log.
	/// </summary>
	public void UnlockCarClick () {
		ClickSound ();

		int  CarID = PlayerPrefs.GetInt ("MyCar");

		GameObject GO = GameObject.Find ("Mobile_AD");
		if (GO) {
			JalrolixInApp InApp = GO.GetComponent<JalrolixInApp> ();
			if (InApp) {
				if (CarID == 1) {
					InApp.Car1UnlockClick ();
				} else if (CarID == 2) {
					InApp.Car2UnlockClick ();
				} else if (CarID == 3) {
					InApp.Car3UnlockClick ();
				}
			}
		}
		Debug.Log (CarID);
	}
	public void UnlockAllCarClick () {
		ClickSound ();

		GameObject GO = GameObject.Find ("Mobile_AD");
		if (GO) {
			JalrolixInApp InApp = GO.GetComponent<JalrolixInApp> ();
			if (InApp) {
				InApp.CarUnlockAllClick ();
			}
		}
	}

	/// <summary>
	/// Plays the button effect unless "sound1" is 1. A missing key reads as 0, so sound is on by
	/// default, and nothing plays if no "forSound" object exists.
	/// </summary>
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
