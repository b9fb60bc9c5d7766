/*
 * Draws debug rays. Each frame it casts from this object toward each listed landing place on the
 * UI_Landing layer, like Engine's distance check, writes the hit distance for the first three into
 * debug texts and draws each ray in its own colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaycastTest : MonoBehaviour {

	LayerMask cameraMask 					 = -1;
	RaycastHit rHVertical;
	public Text debugLand1, debugLand2, debugLand3;
	public GameObject[] landingPlacesPositions;
	// Use this for initialization
	void Start () {
		cameraMask = LayerMask.GetMask("UI_Landing");
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < landingPlacesPositions.Length; i++) {
			// Indices past 2 are still cast but are neither shown nor drawn.
			Physics.Raycast (gameObject.transform.position, landingPlacesPositions[i].transform.position - gameObject.transform.position, out rHVertical, Mathf.Infinity,cameraMask);
			if (i == 0) {
				debugLand1.text = "Landing 1: " + rHVertical.distance;
				Debug.DrawRay (gameObject.transform.position, rHVertical.point - gameObject.transform.position, Color.blue);
			}
			if (i == 1) {
				debugLand2.text = "Landing 2: " + rHVertical.distance;
				Debug.DrawRay (gameObject.transform.position, rHVertical.point - gameObject.transform.position, Color.red);
			}
			if (i == 2) {
				debugLand3.text = "Landing 3: " + rHVertical.distance;
				Debug.DrawRay (gameObject.transform.position, rHVertical.point - gameObject.transform.position, Color.green);
			}
		}
	}
}
