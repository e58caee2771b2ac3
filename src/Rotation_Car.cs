using UnityEngine;

public class Rotation_Car : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The car spins 15 degrees per second about Y, independent of frame rate through
		// deltaTime.
		transform.Rotate (0f, Time.deltaTime * 15f, 0f);
	}
}
