using UnityEngine;

/// <summary>
/// The player's lander: thrust from the Horizontal and Vertical axes until the first touch of a
/// round, which Engine judges; explosion and reset for the next round.
/// </summary>
public class CharacterController : MonoBehaviour {

	public float horizontalStrength	= 5f;
	public float verticalStrength	= 9.5f;		//Just under gravity: holding Vertical lands softly
	public GameObject explosion;
	private Rigidbody rgLander;
	private Engine engine;

	// Use this for initialization
	void Start () {
		rgLander = GetComponent<Rigidbody> ();
		engine = GameObject.Find ("SceneController").GetComponent<Engine> ();
		Global.collisionStatus = Global.CollisionStatus.NONE;		//Static, so it outlives a return to the menu
	}

	// Update is called once per frame
	void Update () {
		if (Global.collisionStatus != Global.CollisionStatus.NONE) { return; }
		rgLander.AddForce (new Vector3 (Input.GetAxis ("Horizontal") * horizontalStrength, Input.GetAxis ("Vertical") * verticalStrength, 0));
	}

	void OnCollisionEnter(Collision collision) {
		if (Global.collisionStatus != Global.CollisionStatus.NONE) { return; }
		Global.collisionStatus = Global.CollisionStatus.LANDING;
		engine.disableSmoothCamera ();
		engine.OnLanding (collision.gameObject.tag == "LandingPlace", collision.relativeVelocity.magnitude);
	}

	public void Explode() {
		Global.collisionStatus = Global.CollisionStatus.EXPLOSION;
		explosion.SetActive (true);
	}

	public void NewRound() {
		Global.collisionStatus = Global.CollisionStatus.NONE;
		explosion.SetActive (false);
		rgLander.isKinematic = false;
		foreach (invisible hint in invisible.invisibleList) { hint.Restart (); }
	}

	public void Restart() {
		NewRound ();
	}
}
