/*
 * Each frame, this resizes the object's RectTransform to realwidth by realheight, scaled evenly so
 * that it fits the parent the way it would in a 1032 by 600 layout.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;
	public float realwidth;
	public float realheight;

	// Update is called once per frame
	void Update () {
		float widthdeterminant = (parentsize.rect.width / 1032f);
		float heightdeterminant = (parentsize.rect.height/ 600f);

		float ratio = 0f;

		// The smaller factor wins so both sides fit. For example, a 2064 by 900 parent gives 2 and
		// 1.5, so the ratio is 1.5.
		if (widthdeterminant < heightdeterminant) {
			ratio = widthdeterminant;

		} else {
			ratio = heightdeterminant;
		}
		this.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (realwidth * ratio, realheight * ratio);
	}
}
