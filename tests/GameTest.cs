using System;
using System.IO;
using Xunit;
using UnityEngine;
using UnityEngine.UI;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the example does, from cleared PlayerPrefs, with the store unpaid.
public abstract class GameTest {
	protected readonly StringWriter log = new StringWriter ();

	protected GameTest () {
		Console.SetOut (log);
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
		Billing.Store.Paid = false;
		Game.Boot ();
	}

	protected static void Do (params string[] commands) {
		Array.ForEach (commands, Game.Command);
	}

	protected static void ToRace () {
		Do ("SPLSH_SCRIPT.Play_click", "Choose_Car.Play_Click", "Choose_Mode.CareerMode_Click");
	}

	protected static int Pref (string key) => PlayerPrefs.GetInt (key);

	protected static T Get<T> (string name) where T : Component => GameObject.Find (name)?.GetComponent<T> ();

	protected static bool Shown (string canvas) => Get<Canvas> (canvas).enabled;

	protected static string Text (string name) => Get<Text> (name).text;

	protected static string Texture (string name) => Get<RawImage> (name).texture.name;

	protected static string Icons () => Texture ("ArrowImg") + " " + Texture ("SterringImg") + " " + Texture ("TiltImg");

	protected static bool Playing (string name) => Get<AudioSource> (name).isPlaying;
}
