using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the raw distance to whatever lies straight below the object; reads 0 when the ray misses.
/// </summary>
public class LanderInfo : MonoBehaviour {

	//OBJECTS REFERENCES
	public Text txtAltitude;
	public Text txtHorSpeed;
	public Text txtVerSpeed;
	public Text txtFuel;

	//VARIABLES
	RaycastHit rH;
	float vAltitude;

	// Use this for initialization
	void Start () {
		rH = new RaycastHit();
	}
	
	// Update is called once per frame
	void Update () {
		CalculateAltitude ();
	}

	void CalculateAltitude() {
		Physics.Raycast (gameObject.transform.position, Vector3.down, out rH);
		vAltitude = rH.distance;
		txtAltitude.text = vAltitude.ToString ();
	}
}
