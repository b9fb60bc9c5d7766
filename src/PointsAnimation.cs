/*
 * Counts landing points and total points up on screen with a looping sound. Animate reads the
 * target values from the two texts and rewinds them, then Update advances both texts until the
 * landing value is reached.
 */
using UnityEngine;
using UnityEngine.UI;
public class PointsAnimation : MonoBehaviour {

	public Text txtLandingPoints;
	public Text txtTotalPoints;
	public AudioSource audioSouce;
	public AudioClip pointsSound;
	private bool animating;
	private int landingTo;
	private int totalTo;
	private int initialLand;
	private int initialTotal;
	private int INTERVAL = 2;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!animating) { return; }
		// The texts themselves hold the current count, so they must always parse as integers.
		initialLand 	= int.Parse (txtLandingPoints.text);
		initialTotal 	= int.Parse (txtTotalPoints.text);
		initialLand 	+= INTERVAL;
		initialTotal 	+= INTERVAL;
		// Both texts count up by 2 per frame. With landing 150 and total 400 they start at 0 and
		// 250, and after 75 frames they reach 150 and 400 together, at which point the animation
		// and sound stop.
		if (initialLand >= landingTo || initialTotal >= totalTo) {
			initialLand  = landingTo;
			initialTotal = totalTo;
			animating 	 = false;
			audioSouce.Stop();
			audioSouce.loop = false;
		}
		txtLandingPoints.text = "" + initialLand;
		txtTotalPoints.text   = "" + initialTotal;
	}

	public void Animate() {
		animating = true;
		landingTo = int.Parse (txtLandingPoints.text);
		totalTo = int.Parse (txtTotalPoints.text);
		txtLandingPoints.text = "0";
		// Starting the total at total minus landing makes both counters end on their targets
		// together.
		txtTotalPoints.text = "" + (totalTo - landingTo);

		audioSouce.loop = true;
		audioSouce.volume = 1;
		audioSouce.clip = pointsSound;
		audioSouce.Play();
	}
}
