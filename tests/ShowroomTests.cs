/*
 * Starts each test in the showroom after one Play_click. The tests cover choosing and unlocking
 * cars, upgrade purchases and prices, the daily free coins and buying free roam, checking
 * PlayerPrefs, texts and which dialogs are shown.
 */
using System;
using Xunit;
using UnityEngine;
using UnityEngine.UI;

public class ShowroomTests : GameTest {
	public ShowroomTests () {
		Do ("SPLSH_SCRIPT.Play_click");
	}

	[Fact]
	public void CarsWrapAroundAndOnlyAnUnlockedCarPlays () {
		// Backword from car 0 wraps to 3; a locked car shows LockAlert and unlockall instead of
		// upgrade, and Play_Click stays in the showroom.
		Do ("Choose_Car.Backword");
		Assert.Equal (3, Pref ("MyCar"));
		Assert.Null (GameObject.Find ("Car0"));
		Assert.NotNull (GameObject.Find ("Car3"));
		Assert.True (Shown ("LockAlert"));
		Assert.NotNull (GameObject.Find ("unlockall"));
		Assert.Null (GameObject.Find ("upgrade"));
		Do ("Choose_Car.Play_Click");
		Assert.Equal ("Choose_car", Host.Scene);

		// Forword from 3 wraps to 0, which is unlocked from the first start.
		Do ("Choose_Car.Forword");
		Assert.Equal (0, Pref ("MyCar"));
		Assert.False (Shown ("LockAlert"));
		Assert.NotNull (GameObject.Find ("upgrade"));
		Do ("Choose_Car.Play_Click");
		Assert.Equal ("Choose_mode", Host.Scene);
	}

	[Fact]
	public void UpgradeSpendsCoinsTooFewCoinsShowTheMessageAndTheMaxOpensNoDialog () {
		PlayerPrefs.SetInt ("Total_Coin", 1000);
		Do ("Choose_Car.SpeedPlusClick");
		Assert.True (Shown ("UpgradeAlert"));
		// Speed at level 0 costs 300; buying it raises the level to 1, the next price to 600 and
		// the fill to 0.12, and leaves 700 of the 1000 coins.
		Assert.Equal (("Speed:", "300"), (Text ("DetailUpgradeText"), Text ("CoinUpgradeext")));
		Do ("Choose_Car.UpgradeYesClick");
		Assert.False (Shown ("UpgradeAlert"));
		Assert.Equal ((1, "600", "700"), (Pref ("CarSpeedLevel0"), Text ("SpeedCoinText"), Text ("CoinBox")));
		Assert.Equal (0.12f, Get<Image> ("SpeedFill").fillAmount, 3);

		PlayerPrefs.SetInt ("Total_Coin", 299);
		// 299 coins is one short of 300, so the confirm shows UPMSG and changes nothing.
		Do ("Choose_Car.BrakePlusClick", "Choose_Car.UpgradeYesClick");
		Assert.True (Shown ("UPMSG"));
		Assert.False (Shown ("UpgradeAlert"));
		Assert.Equal ((0, 299), (Pref ("CarBrakeLevel0"), Pref ("Total_Coin")));
		Do ("Choose_Car.close_upgre");
		Assert.False (Shown ("UPMSG"));

		// Level 8 is the maximum, so the plus button opens no dialog.
		PlayerPrefs.SetInt ("CarSteeringLevel0", 8);
		Do ("Choose_Car.SteeringPlusClick");
		Assert.False (Shown ("UpgradeAlert"));

		// Another car shows its own fills and prices, so the dialog quotes what is charged.
		Do ("Choose_Car.Forword", "Choose_Car.SpeedPlusClick");
		Assert.Equal (("300", "300"), (Text ("SpeedCoinText"), Text ("CoinUpgradeext")));
		Assert.Equal (0f, Get<Image> ("SpeedFill").fillAmount);
	}

	[Fact]
	public void UpgradePriceFollowsTheLevelAndTheFillClampsAtTheMax () {
		PlayerPrefs.SetInt ("CarBrakeLevel0", 2);
		PlayerPrefs.SetInt ("CarSpeedLevel0", 7);
		PlayerPrefs.SetFloat ("CarSpeed0", 0.95f);
		PlayerPrefs.SetInt ("Total_Coin", 2400);
		// Going back and in again reloads the showroom with the prefs set above; the prices match
		// 300 x (level + 1): 300, 600, 900 and 2400 for levels 0, 1, 2 and 7.
		Do ("Choose_Car.Back_Click", "SPLSH_SCRIPT.Play_click");
		Assert.Equal (("900", "2400"), (Text ("BreakCoinText"), Text ("SpeedCoinText")));

		Do ("Choose_Car.SpeedPlusClick", "Choose_Car.UpgradeYesClick");
		Assert.Equal ((8, 0, "Max."), (Pref ("CarSpeedLevel0"), Pref ("Total_Coin"), Text ("SpeedCoinText")));
		// Buying level 8 spends all 2400 coins and clamps the 0.95 speed value to 1; a further
		// UpgradeSpeedClick at the maximum charges nothing.
		Assert.Equal (1f, PlayerPrefs.GetFloat ("CarSpeed0"));

		PlayerPrefs.SetInt ("Total_Coin", 5000);
		Do ("Choose_Car.UpgradeSpeedClick");
		Assert.Equal ((8, 5000), (Pref ("CarSpeedLevel0"), Pref ("Total_Coin")));
	}

	[Fact]
	public void VideoUnlocksACarOnlyAtItsLevel () {
		// Car 1 needs level 2, so with unlockLevel 1 the video opens CarUn and unlocks nothing.
		Do ("Choose_Car.Forword", "Choose_Car.Watch_Video");
		Assert.True (Shown ("CarUn"));
		Assert.Equal (("2", 0), (Text ("levelT"), Pref ("1UnLock")));
		Do ("Choose_Car.CloswCarMsg");
		Assert.False (Shown ("CarUn"));

		PlayerPrefs.SetInt ("unlockLevel", 2);
		Do ("Choose_Car.Watch_Video", "Choose_Car.Play_Click");
		// With unlockLevel 2, the rewarded video unlocks car 1, clears VideoClick and pays no
		// coins.
		Assert.Equal ((1, 0, 0), (Pref ("1UnLock"), Pref ("VideoClick"), Pref ("Total_Coin")));
		Assert.Equal ("Choose_mode", Host.Scene);
	}

	[Fact]
	public void FreeCoinsOnceADayAndTheButtonRestsTenSeconds () {
		// The first claim of the day pays 500 and stores today's weekday, and the button then
		// rests for 10 s, which is 100 frames.
		Do ("Choose_Car.Free_Couin");
		Assert.Equal (500, Pref ("Total_Coin"));
		Assert.Equal (DateTime.Now.DayOfWeek.ToString (), PlayerPrefs.GetString ("FreeCoin_Day"));
		Do ("wait 9.9");
		Assert.False (Get<Button> ("FreecoinImg").interactable);
		Do ("wait 0.1");
		Assert.True (Get<Button> ("FreecoinImg").interactable);

		// A second claim on the same day shows ADImg and pays nothing.
		Do ("Choose_Car.Free_Couin");
		Assert.True (Shown ("ADImg"));
		Assert.Equal (500, Pref ("Total_Coin"));
		Do ("Choose_Car.AD_Close");
		Assert.False (Shown ("ADImg"));
	}

	[Fact]
	public void UnpaidStoreUnlocksNothingAndAPaidOneUnlocksItsCars () {
		// The unpaid store logs a failure and leaves 1UnLock at 0; once paid, car 2's button
		// unlocks only car 2, and the unlock-all product sets 1, 2 and 3.
		Do ("Choose_Car.Forword", "Choose_Car.UnlockCarClick");
		Assert.Contains ("purchase car1 failed: unpaid", log.ToString ());
		Assert.Equal (0, Pref ("1UnLock"));

		Billing.Store.Paid = true;
		Do ("Choose_Car.Forword", "Choose_Car.UnlockCarClick");
		Assert.Equal ((0, 1, 0), (Pref ("1UnLock"), Pref ("2UnLock"), Pref ("3UnLock")));
		Do ("Choose_Car.UnlockAllCarClick");
		Assert.Equal ((1, 1, 1), (Pref ("1UnLock"), Pref ("2UnLock"), Pref ("3UnLock")));
	}

	[Fact]
	public void FreeRoamIsBoughtForExactly2500CoinsAndThenStarts () {
		PlayerPrefs.SetInt ("Total_Coin", 2499);
		// 2499 coins is one short of 2500, so Alert shows and Lock stays visible.
		Do ("Choose_Car.Play_Click", "Choose_Mode.FreeMode_Click");
		Assert.True (Shown ("Alert"));
		Assert.True (Get<RawImage> ("Lock").enabled);
		Do ("Choose_Mode.close_click");
		Assert.False (Shown ("Alert"));

		PlayerPrefs.SetInt ("Total_Coin", 2500);
		Do ("Choose_Mode.FreeMode_Click");
		// With 2500 coins, the first click buys free roam for all of them and stays on the mode
		// screen; the second click starts it.
		Assert.Equal ((0, "Choose_mode"), (Pref ("Total_Coin"), Host.Scene));
		Do ("Choose_Mode.FreeMode_Click");
		Assert.Equal ((1, "off road map"), (Pref ("FreeMode"), Host.Scene));
	}
}
