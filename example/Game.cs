// The start: does the engine host's part. It builds the scenes the scripts load, runs frames, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game {
	/// <summary>
	/// Boots, prints once, then runs one command per input line until Host.Quit is set or input
	/// ends; a failing command prints only its message, and the screen is printed after every line,
	/// failed or not.
	/// </summary>
	public static void Main () {
		Boot ();
		Print ();
		string line;
		while (!Host.Quit && (line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
			Print ();
		}
	}

	// Makes the two objects that last the whole game, then loads the menu.
	public static void Boot () {
		// Each builder is keyed by a scene name the scripts pass to Application.LoadLevel.
		Host.Scenes ["Splce_Scrren"] = () => {
			Fill (Add<SPLSH_SCRIPT> ("SPLSH_SCRIPT"));
			BTScale play = Add<BTScale> ("PlayButton");
			// Print and the tests read the button's size from this RectTransform's sizeDelta.
			play.gameObject.AddComponent<RectTransform> ();
			play.parentsize = Add<RectTransform> ("Screen");
			play.parentsize.rect = new Rect { width = 1280, height = 720 };
			play.realwidth = 250;
			play.realheight = 100;
		};
		Host.Scenes ["Choose_car"] = () => {
			Choose_Car showroom = Add<Choose_Car> ("Choose_Car");
			// Four showroom cars, Car0 to Car3, one per car id; only Car0 stays active, and Fill
			// then leaves User_Car alone because it is no longer null.
			showroom.User_Car = Enumerable.Range (0, 4).Select (id => Add<Rotation_Car> ("Car" + id).gameObject).ToArray ();
			showroom.User_Car.Skip (1).ToList ().ForEach (car => car.SetActive (false));
			Fill (showroom);
			// Fill gives FreecoinImg only a component of its own field type; this extra Button
			// holds the interactable state that Print and the tests read.
			showroom.FreecoinImg.gameObject.AddComponent<Button> ();
			showroom.unlockall.SetActive (false);
		};
		Host.Scenes ["Choose_mode"] = () => Fill (Add<Choose_Mode> ("Choose_Mode"));
		// The loading scene only forwards to the race map.
		Host.Scenes ["Loding..."] = () => Application.LoadLevel ("off road map");
		Host.Scenes ["off road map"] = () => {
			PLAY_AREA race = Add<PLAY_AREA> ("PLAY_AREA");
			RMCSmoothCamera follow = race.gameObject.AddComponent<RMCSmoothCamera> ();
			// Four trucks, one per car id, each given a Rigidbody for the race scripts.
			follow.UserTruck = Enumerable.Range (0, 4).Select (id => Add<RCC_CarControllerV3> ("Truck" + id).gameObject).ToArray ();
			foreach (GameObject truck in follow.UserTruck) {
				truck.AddComponent<Rigidbody> ();
			}
			// Level N's finish is N x 100 m straight ahead of the start.
			Level level = race.gameObject.AddComponent<Level> ();
			// Index n holds level n + 1, so Finish[0] sits at z 100 and Finish[19] at z 2000.
			level.Finish = Enumerable.Range (1, 20).Select (n => new GameObject ("Finish" + n).transform).ToArray ();
			for (int n = 0; n < 20; n++) {
				level.Finish [n].position = new Vector3 (0, 0, 100 * (n + 1));
			}
			Add<RCC_MobileButtons> ("RCC_MobileButtons");
			new GameObject ("Arrow");
			Fill (race);
		};
		// Both objects are made before the first load, and with keep set they and every object
		// Fill makes for them are marked to survive scene loads.
		BGSound sound = Add<BGSound> ("forSound");
		sound.gameObject.AddComponent<AudioListener> ();
		Fill (sound, true);
		GoogleMobileAdsDemoScript ads = Add<GoogleMobileAdsDemoScript> ("Mobile_AD");
		ads.gameObject.AddComponent<JalrolixInApp> ();
		Fill (ads, true);
		// Settle runs frames until this queued load has finished.
		Application.LoadLevel ("Splce_Scrren");
		Settle ();
	}

	/// <summary>
	/// Each call makes a new active object, so names can repeat; GameObject.Find then returns the
	/// earliest one made.
	/// </summary>
	static T Add<T> (string name) where T : Component => new GameObject (name).AddComponent<T> ();

	// Fills a script's empty public fields as a scene file does: an object named after the field,
	// dialogs hidden, four textures to an array and a button for a plain object.
	static void Fill (MonoBehaviour script, bool keep = false) {
		// Value-type fields never read as null, so only unset reference fields change, and fields
		// set before Fill, such as User_Car, keep their value.
		foreach (FieldInfo field in script.GetType ().GetFields ().Where (f => f.GetValue (script) == null)) {
			Object value = null;
			if (field.FieldType == typeof (Texture[])) {
				// A field named NumberTex gets textures NumberTex0 to NumberTex3, and Print shows
				// a RawImage by that texture name.
				field.SetValue (script, Enumerable.Range (0, 4).Select (i => new Texture { name = field.Name + i }).ToArray ());
			} else if (field.FieldType == typeof (GameObject)) {
				// A plain object field gets a Button, so Print lists it as on or off.
				value = Add<Button> (field.Name).gameObject;
			} else if (typeof (Component).IsAssignableFrom (field.FieldType)) {
				value = new GameObject (field.Name).AddComponent (field.FieldType);
				(value as Canvas)?.enabled = false;
			}
			// value stays null for texture arrays, which are already set, and for field types not
			// handled above, which stay empty.
			if (value) {
				field.SetValue (script, value);
				if (keep) {
					Object.DontDestroyOnLoad (value);
				}
			}
		}
	}

	// One command: "Class.Method [N]" clicks, "wait S", "move OBJECT X Y Z" or "set OBJECT Component.field N".
	public static void Command (string line) {
		// Repeated spaces are ignored, and a blank line does nothing, not even Settle.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// numbers lines up with the words from the second word on, so "move Truck0 0 0 98" gives
		// [0, 0, 0, 98] and the coordinates are numbers[1] to numbers[3]; a word that is not a
		// number gives 0.
		float[] numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray ();
		if (words [0] == "wait") {
			// Time passes in 0.1 s frames, so "wait 3.9" runs 39 frames; with no argument, numbers
			// is empty, and the index throws an error that Main prints.
			for (int frame = (int)Math.Round (numbers [0] * 10); frame > 0; frame--) {
				Host.Frame (0.1f);
			}
		} else if (words [0] == "move") {
			Find (words [1]).transform.position = new Vector3 (numbers [1], numbers [2], numbers [3]);
		} else if (words [0] == "set") {
			string[] part = words [2].Split ('.');
			// An unknown class name becomes typeof(void), which matches no component, so component
			// is null and the next line throws.
			Component component = Find (words [1]).GetComponent (Type.GetType (part [0]) ?? typeof (void));
			FieldInfo field = component?.GetType ().GetField (part [1]) ?? throw new ArgumentException ("unknown: " + line);
			// The value passes through float and Convert.ChangeType, so "currentGear 3" stores the
			// int 3.
			field.SetValue (component, Convert.ChangeType (numbers [2], field.FieldType));
		} else {
			string[] part = words [0].Split ('.');
			Type type = Type.GetType (part [0]);
			Object target = type == null ? null : Object.FindObjectOfType (type);
			// One argument, as in "RCC_MobileButtons.ChangeController 2", looks up Method(int); no
			// argument looks up Method().
			MethodInfo method = target ? type.GetMethod (part.Last (), words.Length - 1 == 1 ? new [] { typeof (int) } : Type.EmptyTypes) : null;
			// The same error covers a name without exactly one dot, an unknown type, no active
			// object of that type, and no matching method.
			if (part.Length != 2 || method == null) {
				throw new ArgumentException ("unknown: " + line);
			}
			// Arguments are ints truncated from the parsed floats; DoNotWrapExceptions lets the
			// script's own exception reach Main unwrapped, so its message prints.
			method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, numbers.Select (n => (object)(int)n).ToArray (), null);
		}
		// Every command ends with Settle, so loads and Start calls it triggered are done before
		// the next command or print.
		Settle ();
	}

	/// <summary>
	/// Only active objects are found, so the name of a hidden object gives this error.
	/// </summary>
	static GameObject Find (string name) => GameObject.Find (name) ?? throw new ArgumentException ("no object " + name);

	// Runs zero-time frames until queued loads are done and new objects have started.
	static void Settle () {
		// do-while so that at least one zero-time frame runs even when nothing is pending.
		do {
			Host.Frame (0);
		} while (Host.Busy);
	}

	public static void Print () {
		Console.WriteLine ("== " + Host.Scene);
		// Inactive objects are skipped entirely.
		foreach (GameObject go in Host.Objects.Where (go => go.activeSelf)) {
			foreach (Component c in go.Components) {
				// The first matching case wins; disabled Text, Image, RawImage and Canvas, stopped
				// audio and any other component print nothing, while Button, BTScale, car and
				// truck lines show whether or not they are enabled.
				string shown = c switch {
					Text text when text.enabled => text.text,
					Image image when image.enabled => "fill " + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture),
					RawImage raw when raw.enabled => raw.texture ? raw.texture.name : "none",
					Button button => button.interactable ? "on" : "off",
					Canvas canvas when canvas.enabled => "shown",
					AudioSource audio when audio.isPlaying => "playing",
					BTScale scale => "size " + Math.Round (scale.GetComponent<RectTransform> ().sizeDelta.x) + "x" + Math.Round (scale.GetComponent<RectTransform> ().sizeDelta.y),
					Rotation_Car car => "angle " + Math.Round (car.transform.rotation.y),
					RCC_CarControllerV3 truck => "maxspeed " + truck.maxspeed + ", brakeTorque " + truck.brakeTorque + ", steerAngle " + truck.steerAngle + ", engine " + (truck.engineRunning ? "on" : "off"),
					RCC_MobileButtons buttons => "controller " + buttons.controllerType,
					_ => null
				};
				if (shown != null) {
					Console.WriteLine ("  " + go.name + " " + c.GetType ().Name + ": " + shown);
				}
			}
		}
	}
}
