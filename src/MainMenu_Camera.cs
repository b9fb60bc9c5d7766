/*
 * Drives the main menu. Each frame the camera circles its target, and the buttons start the game
 * or open a store page in the browser.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenu_Camera : MonoBehaviour {

	public Transform target;
	public float speed;
	public AudioClip buttonClick;
	public AudioSource audioSource;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Looking at the target and then moving sideways in local space keeps the camera on a path
		// around the target.
		transform.LookAt (target);
		transform.Translate (Vector3.right * Time.deltaTime * speed);
	}

	public void OnPlayClick() {
		audioSource.PlayOneShot (buttonClick);
		// Loads build index 1.
		SceneManager.LoadScene (1);
	}

	public void OnMoreGames() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=EXAMPLE+STUDIO");
	}
}
