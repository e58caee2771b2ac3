/*
 * Reaches the off-road map through ToRace or the free-roam path, moves time on with wait, moves
 * the truck or sets its fields, and checks the truck, the HUD texts and the dialogs. MyCar stays 0
 * here, so Truck0 is the chosen truck.
 */
using Xunit;
using UnityEngine;
using UnityEngine.UI;

public class RaceTests : GameTest {
	RCC_CarControllerV3 Truck => Get<RCC_CarControllerV3> ("Truck0");

	[Fact]
	public void RaceStartAppliesUpgradesControllerAndSoundThenCountsDown () {
		PlayerPrefs.SetInt ("CarSpeedLevel0", 2);
		PlayerPrefs.SetInt ("CarBrakeLevel0", 1);
		PlayerPrefs.SetInt ("CarSteeringLevel0", 3);
		Do ("SPLSH_SCRIPT.Steering_Button");
		ToRace ();
		// Upgrade levels 2, 1 and 3 give maxspeed 166 from 160, brakeTorque 2800 from 2000 and
		// steerAngle 49 from 40.
		Assert.Equal ((166f, 2800f, 49f), (Truck.maxspeed, Truck.brakeTorque, Truck.steerAngle));
		Assert.Equal (1, Get<RCC_MobileButtons> ("RCC_MobileButtons").controllerType);
		Assert.Equal ("Arrow1 Sterring0 Tilt1", Icons ());
		Assert.True (Playing ("playarea1"));
		Assert.False (Playing ("BackGroundSound"));
		// Only the chosen truck stays active, so Find misses Truck1.
		Assert.Null (GameObject.Find ("Truck1"));

		// At 3.9 s the countdown shows NumberTex3, the engine is off and the timer text is still
		// unset; at 4.0 s the engine starts and the numbers hide.
		Do ("wait 3.9");
		Assert.Equal ("NumberTex3", Texture ("Numbers"));
		Assert.False (Truck.engineRunning);
		Assert.Null (Text ("Timer"));
		Do ("wait 0.1");
		Assert.True (Truck.engineRunning);
		Assert.False (Get<RawImage> ("Numbers").enabled);
		Do ("wait 0.5");
		// Half a second after the start, the career clock counts down to 01:39.
		Assert.Equal ("01:39", Text ("Timer"));
	}

	[Fact]
	public void ReachingTheFinishPaysTheBonusAndMovesToTheNextLevel () {
		ToRace ();
		// z 98 is within 5 m of level 1's finish at z 100.
		Do ("wait 5.5", "move Truck0 0 0 98");
		Assert.True (Shown ("Win"));
		// The level reward of 300 plus a bonus of 196 makes 496, which goes into Total_Coin; Level
		// and unlockLevel both step to 2.
		Assert.Equal (("300", "196", "496"), (Text ("LevelTEXT"), Text ("BonusTEXt"), Text ("TotalTEXT")));
		Assert.Equal ((496, 2, 2), (Pref ("Total_Coin"), Pref ("Level"), Pref ("unlockLevel")));
	}

	[Fact]
	public void LevelTwentyWrapsToOne () {
		PlayerPrefs.SetInt ("Level", 20);
		ToRace ();
		// z 2000 is level 20's finish, and winning it sets Level and unlockLevel back to 1.
		Do ("move Truck0 0 0 2000");
		Assert.Equal ((1, 1), (Pref ("Level"), Pref ("unlockLevel")));
	}

	[Fact]
	public void RunningOutOfTimeLosesAndFreezesTheTruck () {
		ToRace ();
		// 103 s is not yet a loss; 104 s is, with the timer at 00:00 and the truck's Rigidbody
		// kinematic.
		Do ("wait 103");
		Assert.False (Shown ("Lose"));
		Do ("wait 1");
		Assert.True (Shown ("Lose"));
		Assert.Equal ("00:00", Text ("Timer"));
		Assert.True (Get<Rigidbody> ("Truck0").isKinematic);
	}

	[Fact]
	public void FreeRoamCountsUpWithNoArrowAndNoWin () {
		PlayerPrefs.SetInt ("BuyFreeMode", 1);
		// Free roam's clock counts up, so 6.5 s after the start it reads 00:02.
		Do ("SPLSH_SCRIPT.Play_click", "Choose_Car.Play_Click", "Choose_Mode.FreeMode_Click", "wait 6.5");
		Assert.Equal ("00:02", Text ("Timer"));
		Assert.Null (GameObject.Find ("Arrow"));
		// z 100 would win level 1 in career mode, but free roam never shows Win.
		Do ("move Truck0 0 0 100");
		Assert.False (Shown ("Win"));
	}

	[Fact]
	public void PauseFreezesCountdownAndClockAndContinueRunsThem () {
		ToRace ();
		// After 1 s of countdown, the pause holds the countdown at NumberTex1 and mutes
		// AudioListener.volume.
		Do ("wait 1", "PLAY_AREA.Pause_Click", "wait 5");
		Assert.True (Shown ("Pause"));
		Assert.Equal ("NumberTex1", Texture ("Numbers"));
		Assert.Equal (0f, AudioListener.volume);
		Do ("PLAY_AREA.Continu", "wait 3.5");
		Assert.False (Shown ("Pause"));
		// After Continu and 3.5 s more, the countdown ends and the clock reads 01:39.
		Assert.Equal ("01:39", Text ("Timer"));
		Do ("PLAY_AREA.Pause_Click", "wait 5");
		// A pause during the race stops the clock too.
		Assert.Equal ("01:39", Text ("Timer"));
	}

	[Fact]
	public void RaceSettingsReachTheCarButtonsAndTheSound () {
		ToRace ();
		Do ("PLAY_AREA.Tilt_Button");
		Assert.Equal ((2, 2, "Arrow1 Sterring1 Tilt0"), (Get<RCC_MobileButtons> ("RCC_MobileButtons").controllerType, Pref ("Controller"), Icons ()));
		Do ("PLAY_AREA.musicOnOff");
		Assert.False (Playing ("playarea1"));
		Assert.Equal ((1, "Sound0"), (Pref ("soundImage"), Texture ("SoundImg")));
		Do ("PLAY_AREA.musicOnOff");
		Assert.True (Playing ("playarea1"));
		Do ("PLAY_AREA.Sound_Button");
		Assert.Equal ("Sound0", Texture ("SoundImg"));
	}

	[Fact]
	public void HomeRestartAndCarResetMoveTheListenerBack () {
		ToRace ();
		Do ("PLAY_AREA.Pause_Click", "PLAY_AREA.Restrat_Click");
		// Restart reloads the map with timeScale back at 1 and no AudioListener on forSound;
		// Car_Set lifts PLAY_AREA by 3 and puts the listener back.
		Assert.Equal (("off road map", 1f), (Host.Scene, Time.timeScale));
		Assert.Null (Get<AudioListener> ("forSound"));
		float height = Get<Transform> ("PLAY_AREA").position.y;
		Do ("PLAY_AREA.Car_Set");
		Assert.Equal (height + 3, Get<Transform> ("PLAY_AREA").position.y);
		Assert.NotNull (Get<AudioListener> ("forSound"));
		Do ("PLAY_AREA.Pause_Click", "PLAY_AREA.Home_Click");
		Assert.Equal (("Splce_Scrren", 1f, 1f), (Host.Scene, Time.timeScale, AudioListener.volume));
		Assert.NotNull (Get<AudioListener> ("forSound"));
	}

	[Fact]
	public void FreeCoinVideoAfterARacePaysAndTurnsTheButtonOff () {
		ToRace ();
		Do ("PLAY_AREA.Freew_Click");
		Assert.Equal (500, Pref ("Total_Coin"));
		Assert.False (Get<Button> ("FreeW").interactable);
	}

	[Fact]
	public void RaceShowsLevelGearAndRpm () {
		ToRace ();
		Do ("set Truck0 RCC_CarControllerV3.currentGear 3", "set Truck0 RCC_CarControllerV3.engineRPM 4000");
		Assert.Equal (("Lvl 1", "Gr 3"), (Text ("levelTex"), Text ("GearTEXT")));
		// 4000 RPM fills the gauge to 0.5.
		Assert.Equal (0.5f, Get<Image> ("RPMImg").fillAmount);
	}
}
