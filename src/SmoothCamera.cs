/*
 * Makes the camera follow a target at a fixed offset with a floor on its height, either smoothly
 * in LateUpdate or at once through moveNow, which Engine calls before re-enabling this component.
 */
using UnityEngine;


public class SmoothCamera : MonoBehaviour {

	public Transform lookAt;
	public float MIN_YCAMERA				= 30f;
	public float smoothSpeed 				= 0.125f;
	public Vector3 offset 					= new Vector3(0, 0, -6.5f);
	public bool smooth 						= true;

	void LateUpdate() {
		Vector3 desiredPosition 			= lookAt.transform.position + offset;
		// Clamps only the height, so with the default floor of 30 a target at Y = 10 still puts
		// the camera at Y = 30.
		if (desiredPosition.y < MIN_YCAMERA) { desiredPosition = new Vector3 (desiredPosition.x, MIN_YCAMERA, desiredPosition.z); }
		if (smooth) {
			// Each frame closes 12.5% of the remaining gap with the default smoothSpeed.
			transform.position                  = Vector3.Lerp (transform.position, desiredPosition, smoothSpeed);
		} else {
			transform.position					= desiredPosition;
		}
	}

	public void moveNow() {
		Vector3 desiredPosition 			= lookAt.transform.position + offset;
		if (desiredPosition.y < MIN_YCAMERA) { desiredPosition = new Vector3 (desiredPosition.x, MIN_YCAMERA, desiredPosition.z); }
		transform.position					= desiredPosition;
	}

}
