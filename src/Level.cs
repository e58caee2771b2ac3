using UnityEngine;

public class Level : MonoBehaviour {
	// One finish point per level; level N ends at Finish[N - 1].
	public Transform[] Finish;

	// Update is called once per frame
	void Update () {
		GameObject truck = GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyCar")];
		// The level is won once, when the chosen truck comes within 5 m of its finish.
		if (Vector3.Distance (truck.transform.position, Finish [PlayerPrefs.GetInt ("Level") - 1].position) <= 5f) {
			enabled = false;
			GetComponent<PLAY_AREA> ().GameWin ();
		}
	}
}
