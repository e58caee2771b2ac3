/*
 * Maps each store product to the car ids it unlocks, three single cars and a bundle of all three,
 * and writes the unlock flags only inside the store's purchase callback.
 */
using UnityEngine;
using Billing;

public class JalrolixInApp : MonoBehaviour {

	public void Car1UnlockClick () {
		Buy ("car1", "1");
	}

	public void Car2UnlockClick () {
		Buy ("car2", "2");
	}

	public void Car3UnlockClick () {
		Buy ("car3", "3");
	}

	public void CarUnlockAllClick () {
		Buy ("allcars", "1", "2", "3");
	}

	// A completed purchase unlocks each of its cars (id+"UnLock" = 1).
	private void Buy (string product, params string[] carIDs) {
		Store.Purchase (product, () => {
			foreach (string id in carIDs) {
				PlayerPrefs.SetInt (id + "UnLock", 1);
			}
		});
	}
}
