using UnityEngine;

public class RMCSmoothCamera : MonoBehaviour {
	// One truck per car id; the chosen one is followed.
	public GameObject[] UserTruck;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < UserTruck.Length; i++) {
			UserTruck [i].SetActive (i == PlayerPrefs.GetInt ("MyCar"));
		}
	}

	/// <summary>
	/// The camera stays distance behind the truck and eases towards height above it.
	/// </summary>
	void LateUpdate () {
		Vector3 target = UserTruck [PlayerPrefs.GetInt ("MyCar")].transform.position;
		float currentHeight = Mathf.Lerp (transform.position.y, target.y + height, heightDamping * Time.deltaTime);
		transform.position = new Vector3 (target.x, currentHeight, target.z - distance);
	}
}
