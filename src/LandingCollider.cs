using UnityEngine;

/// <summary>
/// Has no behaviour; the collision handler is empty.
/// </summary>
public class LandingCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision collision) {
	}
}
