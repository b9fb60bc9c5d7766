/*
 * Moves a car toward a tagged waypoint. Hitting Reference1 retargets the car to a second waypoint,
 * and hitting Reference2 spawns a new random car model under the same parent and destroys this
 * one, which keeps the traffic cycling.
 */
using UnityEngine;

public class MovingCar : MonoBehaviour {
	private Transform endMarker;
	private Transform endMarker2;
	private float startTime;
	private float journeyLength;
	public float speed = 2.0f;
	private Vector3 pos = new Vector3 (-440f,-93f,260f);
	private Quaternion rot = Quaternion.identity;
	// Use this for initialization
	void Start () {
		endMarker 			 = GameObject.FindGameObjectWithTag ("Point1").transform;
		endMarker2 			 = GameObject.FindGameObjectWithTag ("Point2").transform;
		startTime            = Time.time;  
		// The fraction in Update is the distance covered divided by this length.
		journeyLength        = Vector3.Distance(transform.position, endMarker.position);
		// The inspector value is replaced by a random speed between 2 and 3.
		speed				 = Random.Range (2f, 3f);
	}
	
	// Update is called once per frame
	void Update () {
		float distCovered    = (Time.time - startTime) * speed;  
		float fracJourney    = distCovered / journeyLength; 
		transform.LookAt(endMarker);
		// Lerps from the current position rather than the start, so the car eases in, and it snaps
		// to the marker once the fraction reaches 1.
		transform.position   = Vector3.Lerp(transform.position, endMarker.position, fracJourney);
	}

	void OnTriggerEnter(Collider other){
		if (other.name == "Reference1") {
			endMarker = endMarker2;
			startTime = Time.time;
			// Restarts the timing toward the new marker.
			journeyLength = Vector3.Distance(transform.position, endMarker.position);
		}
		if (other.name == "Reference2") {
			// The integer Random.Range excludes the top value, so this gives 1 to 3 and selects a
			// resource name ending in 01, 02 or 03.
			int model = Random.Range (1, 4);
			GameObject model_prefab 	= Instantiate (Resources.Load ("SM_Veh_Car_Sedan_0"+model), pos , rot, gameObject.transform.parent) as GameObject;
			model_prefab.transform.localPosition = pos;
			Destroy (gameObject);
		}

	}
}
