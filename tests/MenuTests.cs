/*
 * Drives the splash menu, showroom and mode screens through Game.Command from the fresh boot that
 * GameTest provides. It then checks PlayerPrefs, the scene name, component state and the captured
 * console log.
 */
using System;
using System.Linq;
using Xunit;
using UnityEngine;

public class MenuTests : GameTest {
	[Fact]
	public void FirstStartTurnsMusicOnWritesDefaultsAndHomeReappliesSound () {
		Assert.Equal ("0", Text ("CoinBox"));
		Assert.True (Playing ("BackGroundSound"));
		Assert.Equal ("Sound1", Texture ("SoundImg"));
		Assert.Equal ((50, 1, 1, 1), (Pref ("FCheck"), Pref ("0UnLock"), Pref ("Level"), Pref ("unlockLevel")));
		Assert.Equal ((8, 8, 8, 6), (Pref ("3SpeedLevel"), Pref ("3BrakeLevel"), Pref ("3SteeringLevel"), Pref ("CarUnlock3")));

		// soundImage 1 with OneTimeSound 0 makes the next menu load apply the saved mute once,
		// which stops the music and sets OneTimeSound to 12345.
		PlayerPrefs.SetInt ("soundImage", 1);
		PlayerPrefs.SetInt ("OneTimeSound", 0);
		Do ("SPLSH_SCRIPT.Play_click", "Choose_Car.Back_Click");
		Assert.False (Playing ("BackGroundSound"));
		Assert.Equal (12345, Pref ("OneTimeSound"));
	}

	[Fact]
	public void SettingsPanelOpensClosesAndSavesTheController () {
		Do ("SPLSH_SCRIPT.Open_Setting");
		Assert.True (Shown ("Control"));
		Do ("SPLSH_SCRIPT.Steering_Button");
		// The chosen controller's icon reads 0 and the other two read 1.
		Assert.Equal ((1, "Arrow1 Sterring0 Tilt1"), (Pref ("Controller"), Icons ()));
		Do ("SPLSH_SCRIPT.Tilt_Button");
		Assert.Equal ((2, "Arrow1 Sterring1 Tilt0"), (Pref ("Controller"), Icons ()));
		Do ("SPLSH_SCRIPT.Arrow_Button");
		Assert.Equal ((0, "Arrow0 Sterring1 Tilt1"), (Pref ("Controller"), Icons ()));
		Do ("SPLSH_SCRIPT.Back_Control");
		Assert.False (Shown ("Control"));
		// Two opens leave the panel hidden, so Open_Setting toggles it.
		Do ("SPLSH_SCRIPT.Open_Setting", "SPLSH_SCRIPT.Open_Setting");
		Assert.False (Shown ("Control"));
	}

	[Fact]
	public void MusicTurnsOffAndOn () {
		Do ("SPLSH_SCRIPT.musicOnOff");
		Assert.False (Playing ("BackGroundSound"));
		// Muting writes 1 to both sound1 and soundImage and shows Sound0; unmuting writes 0 and
		// shows Sound1.
		Assert.Equal ((1, 1, "Sound0"), (Pref ("sound1"), Pref ("soundImage"), Texture ("SoundImg")));
		Do ("SPLSH_SCRIPT.musicOnOff");
		Assert.True (Playing ("BackGroundSound"));
		Assert.Equal ((0, 0, "Sound1"), (Pref ("sound1"), Pref ("soundImage"), Texture ("SoundImg")));
	}

	[Fact]
	public void SoundKeysMuteClicksAndApplyTheSavedSoundOnlyOnce () {
		Do ("SPLSH_SCRIPT.musicOnOff", "SPLSH_SCRIPT.Open_Setting");
		// With music muted, the settings click plays nothing on BTSound; unmuted, it plays.
		Assert.False (Playing ("BTSound"));
		Do ("SPLSH_SCRIPT.musicOnOff", "SPLSH_SCRIPT.Open_Setting");
		Assert.True (Playing ("BTSound"));

		// OneTimeSound is set, so a return to the menu only shows the saved icon.
		PlayerPrefs.SetInt ("soundImage", 1);
		Do ("SPLSH_SCRIPT.Play_click", "Choose_Car.Back_Click");
		Assert.True (Playing ("BackGroundSound"));
		Assert.Equal ("Sound0", Texture ("SoundImg"));

		// The race plays its own track only while soundImage is not 1.
		ToRace ();
		Assert.False (Playing ("playarea1"));
	}

	[Fact]
	public void ExitDialogShowsHidesAndQuits () {
		Do ("SPLSH_SCRIPT.Exit");
		Assert.True (Shown ("ExitCanvas"));
		Do ("SPLSH_SCRIPT.No_Exit");
		Assert.False (Shown ("ExitCanvas"));
		// Saying no only hides the dialog; Quit stays false until Yes_Exit.
		Assert.False (Host.Quit);
		Do ("SPLSH_SCRIPT.Exit", "SPLSH_SCRIPT.Yes_Exit");
		Assert.True (Host.Quit);
	}

	[Fact]
	public void MoreGamesAndPrivacyPolicyOpenTheirAddresses () {
		Do ("SPLSH_SCRIPT.More_Game", "SPLSH_SCRIPT.PrivacyPolicyClick");
		// Both clicks are checked through the console output the constructor captured.
		Assert.Contains ("open https://play.google.com/store/apps/developer?id=Example+Studio", log.ToString ());
		Assert.Contains ("open http://studio.example/privacy_policy.php", log.ToString ());
	}

	[Fact]
	public void ScreensLeadToTheRaceAndBack () {
		Do ("SPLSH_SCRIPT.Play_click");
		Assert.Equal ("Choose_car", Host.Scene);
		Do ("Choose_Car.Back_Click");
		Assert.Equal ("Splce_Scrren", Host.Scene);
		Do ("SPLSH_SCRIPT.Play_click", "Choose_Car.Play_Click");
		Assert.Equal ("Choose_mode", Host.Scene);
		// The last log line shows the mode screen turning the bottom banner on and leaving it
		// turning the banner off.
		Assert.EndsWith ("bottom banner shown", log.ToString ().Trim ());
		Do ("Choose_Mode.Back_Click");
		Assert.Equal ("Choose_car", Host.Scene);
		Assert.EndsWith ("bottom banner hidden", log.ToString ().Trim ());
		Do ("Choose_Car.Play_Click", "Choose_Mode.CareerMode_Click");
		Assert.Equal ("off road map", Host.Scene);
		// Career mode leaves FreeMode at 0.
		Assert.Equal (0, Pref ("FreeMode"));
	}

	[Fact]
	public void MusicObjectStaysSingleButtonsScaleAndTheShowroomCarTurns () {
		// Kept from boot so that Assert.Same can show that the second BGSound made later did not
		// replace it.
		BGSound sound = UnityEngine.Object.FindObjectOfType<BGSound> ();
		// On the boot screen of 1280x720, the 250x100 button is sized 300x120; after the screen
		// becomes 516x600, one frame gives width 125.
		Assert.Equal (300, Get<RectTransform> ("PlayButton").sizeDelta.x, 3);
		Assert.Equal (120, Get<RectTransform> ("PlayButton").sizeDelta.y, 3);
		Get<RectTransform> ("Screen").rect = new Rect { width = 516, height = 600 };
		Do ("wait 0.1");
		Assert.Equal (125, Get<RectTransform> ("PlayButton").sizeDelta.x, 3);
		ToRace ();
		Do ("PLAY_AREA.Home_Click");
		new GameObject ("forSound").AddComponent<BGSound> ();
		Do ("wait 0.1");
		Assert.Same (sound, Host.Objects.Single (go => go.name == "forSound").GetComponent<BGSound> ());

		Do ("SPLSH_SCRIPT.Play_click", "wait 2");
		// Twenty 0.1 s frames turn Car0 by 30, which is 1.5 a frame.
		Assert.Equal (30, Get<Transform> ("Car0").rotation.y, 3);
	}
}
