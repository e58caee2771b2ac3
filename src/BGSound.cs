/*
 * Keeps one audio holder alive across scene loads. It offers play and stop for the background and
 * play-area sources, and plays the button effect.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {
	public AudioSource BackGroundSound;
	public AudioSource BTSound;
	public AudioSource playarea1;

	private static BGSound instance = null;

	public static BGSound Instance {
		get { 
			return instance; 
		}
	}
	void Awake () {
		// A second copy that arrives with a newly loaded scene destroys its own object, so the
		// first instance stays the one that Instance returns.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		}
	}
	public void bgPlay() {
		BackGroundSound.Play ();
	}
	public void bgStop() {
		BackGroundSound.Stop ();
	}

	public void playAreaPlay() {
		playarea1.Play ();
	}
	public void playAreaStop() {
		playarea1.Stop ();
	}

	public void BTEffect() {
		BTSound.Play ();
	}
}
