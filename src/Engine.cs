/*
 * Runs one round of a lander game and resets it between rounds. Start caches references and calls
 * PrepareGame, which places the lander, picks three scoring platforms and refreshes the two city
 * copies. Each frame Update shows altitude, speed and elapsed time, then zooms the orthographic
 * camera by the distance to the nearest chosen platform. OnLanding is called from elsewhere and
 * either scores the touchdown and shows the landing screen, or starts Explode, which shows the
 * game over screen. The Continue, Retry and Menu handlers reset or leave the round and show an
 * interstitial ad after every fourth landing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Engine : MonoBehaviour {

	//Constants
	public float MAX_SPEED_LANDING 		= 30.0f;
	/// <summary>
	/// Multiplied by the touched platform's point value, so a 3x platform is worth 50 × 3 = 150
	/// points.
	/// </summary>
	private int LANDING_SCORE			= 50;
	public float MAX_DISTANCE_LANDING 	= 2000f;
	/// <summary>
	/// Distance thresholds for SetCameraOrthographic, checked from largest to smallest: a distance
	/// at or above cameraClose3 picks cameraSize4, at or above cameraClose2 picks cameraSize3, at
	/// or above cameraClose1 picks cameraSize2, and anything smaller picks cameraSize1.
	/// </summary>
	public float cameraClose1			= 100f;
	public float cameraClose2			= 200f;
	public float cameraClose3			= 300f;
	/// <summary>
	/// Replaced in Start by the UI_Landing layer, so the distance rays only hit objects on that
	/// layer.
	/// </summary>
	private LayerMask cameraMask		= -1;
	public float cameraSize1			= 100f;
	public float cameraSize2			= 200f;
	public float cameraSize3			= 300f;
	public float cameraSize4			= 350f;
	private float TIME_INTERVAL			= 0.5f;

	//Object References
	private List<GameObject> 	listHills;
	public Camera 		mainCamera;
	public GameObject 	lander;
	public Text 	  	txtAltitude;
	public Text 	  	txtHorSpeed;
	public Text		  	txtVerSpeed;
	public Text		  	txtScore;
	public Text		  	txtTime;
	public Text			txtFuel;
	public GameObject	goGameOverScreen;
	public GameObject	goLandingScreen;
	/// <summary>
	/// All candidate platforms; RandomLandingPlaces marks three of them as in game each round, so
	/// the array needs at least three entries.
	/// </summary>
	public TextAnimation[] landingPlaces;
	public Text txtNewRecordGameOver;
	public Text txtNewRecordSucessful;
	public Text txtLanding;
	public Text lblLanding;
	/// <summary>
	/// Moved onto the lander every frame and used as the origin of the distance rays.
	/// </summary>
	public GameObject referenceSphere;
	/// <summary>
	/// Stays null when the ad controller object is missing; every use below checks for null first.
	/// </summary>
	Admob admobController		= null;
	public Text txtPointsSucessful;
	public Text txtPointsGameOver;
	//Variables
	RaycastHit rHVertical;						//Cast 'floor->lander' 												-> lander altitude
	private float vAltitude;					//get altitude from Y position 										-> show in screen
	private float vAltitudeFloor;				//get altitude from floor to camera floor
	private float distanceFromLanding;
	private Quaternion initialRot;				//send rotation back when reset										-> keep consistent positioning
	private bool landingFar 			= true;	//Controls animation on landing place texts							-> get if it is to far away to animate
	private Rigidbody  rgLander; 												//Initial reference to lander		
	private Vector3 landerVelocity; 				//lander velocity from XZ plane									-> values used as starting velocity and print in screen
	/// <summary>
	/// Holds the reference points of the three platforms in play, filled in index order by
	/// LandingPlacesInGame.
	/// </summary>
	private Vector3[] landingPlacesPositions; 		//army of landing places positions 								-> Raycast of lander relative to camera
	private int timerInt;						//Conversion of timer to int for print							
	private float timer;						//flight time													-> show in screen

	/// <summary>
	/// Set on landing and cleared by PrepareGame, which freezes the clock while a result screen is
	/// up.
	/// </summary>
	private bool pauseTime;						//turns timer true or false

	private int actualScore;					//show points accumulated on screen
	/// <summary>
	/// Once true, SetCameraOrthographic ignores distance and eases to the closest zoom.
	/// </summary>
	private bool landing;

	//Variables used to instantiate resources
	private GameObject cityLeft	 = null;
	private GameObject cityRight = null;
	private float period			= 0;

	//Controll attributes
	private Camera cam;
	private float speedZoom 				= 3;//Used to describe zoom speed in/out
	private float speedMenu					= 200; //Used to describe rotation velocity in menu
	private bool inGame;

	//Admob
	int interstitialCount;
	void Start () {
		
		try {
		// Find returns null when the object is absent, so GetComponent throws and the catch leaves
		// admobController null.
		admobController = GameObject.Find("AdmobController").GetComponent<Admob>();
			if(admobController != null ){admobController.HideBanner();}
		} catch (System.Exception e) {
			Debug.Log("Admob não inicializado");
		}
		cam 				    				= mainCamera; 						//Reference to camera
		cameraMask										= LayerMask.GetMask("UI_Landing");
		timer												= 0;							//Starts timer
		actualScore 					= 0; 							//Starts score
		// Captured once so that PositionTheLander can restore the same rotation every round.
		initialRot 										= lander.gameObject.GetComponent<Transform>().localRotation; //First call to get lander rotation
		// Must be set before PrepareGame, because PositionTheLander uses it.
		rgLander 					    		= lander.GetComponent<Rigidbody>(); //Reference to Landers rigidbody

		inGame = true;
		// inGame is set first because PrepareGame only picks platforms when it is true.
		PrepareGame();
	}

	void Update () {
		if (inGame) {
			CalculateAltitude ();
			CalculateSpeed ();
			UpdateTimer ();
			// The sphere is moved before DistanceFromLanding so the rays start from the lander's
			// current position.
			referenceSphere.transform.position = lander.transform.position;
			distanceFromLanding = DistanceFromLanding ();
			SetCameraOrthographic (distanceFromLanding);
		}
	}

	void CalculateAltitude() {
		Physics.Raycast (lander.transform.position, Vector3.down, out rHVertical);
		vAltitude = rHVertical.distance;
		// Format "000" pads to three digits, so an altitude of 12.4 shows as "012".
		txtAltitude.text = vAltitude.ToString ("000");
	}

	float DistanceFromLanding () {
		// Starts at float.MaxValue so the first ray's distance always replaces it and an empty
		// position list yields the largest zoom band.
		float smallerDistance = float.MaxValue;
		for (int i = 0; i < landingPlacesPositions.Length; i++) {
			// Casts from the sphere toward each platform point on the UI_Landing layer and keeps
			// the shortest hit distance.
			Physics.Raycast (referenceSphere.transform.position, landingPlacesPositions [i] - referenceSphere.transform.position, out rHVertical, Mathf.Infinity, cameraMask);
			if (rHVertical.distance < smallerDistance) {
				smallerDistance = rHVertical.distance;
			}
		}
		return smallerDistance;
	}

	void LandingPlacesInGame() {
		// The fixed size of three matches the three platforms RandomLandingPlaces marks, so
		// exactly that many entries are filled.
		landingPlacesPositions = new Vector3[3];
		int actual = 0;
		for (int i = 0; i < landingPlaces.Length; i++) { 
			if( landingPlaces[i].isItInGame() ){
				landingPlacesPositions[actual] = landingPlaces[i].referenceSphere.transform.position;
				actual++;
			}
		}
	}

	/// <summary>
	/// Order matters: the platforms are rerolled before their positions are collected, and both
	/// happen before the cities call UpdateTexts, which copies the new point values from
	/// landingPlaces.
	/// </summary>
	void PrepareGame() {
		if(admobController != null ){admobController.HideBanner();}
		rHVertical			= new RaycastHit();	//Casting from floor to lander -> altitude
		PositionTheLander();					//Randomly determine X offset to lander
		goGameOverScreen.SetActive(false);
		goLandingScreen.SetActive(false);
		pauseTime = false;
		if (inGame) {
			RandomLandingPlaces ();
			LandingPlacesInGame ();
		}

		// The two city copies sit at X = -4760 and X = 4760, one on each side of the play area.
		Vector3 	position 			= new Vector3(-4760f, 0f, 0f);
		Quaternion 	rotation 			= Quaternion.identity;
		if (cityLeft == null) cityLeft 		= Instantiate (Resources.Load ("City"), position, rotation) as GameObject;
		cityLeft.GetComponent<UpdateCityValues> ().UpdateTexts ();
		position 							= new Vector3(4760f, 0f, 0f);
		if (cityRight == null) cityRight 	= Instantiate (Resources.Load ("City"), position, rotation) as GameObject;
		cityRight.GetComponent<UpdateCityValues> ().UpdateTexts ();

		// Snaps the zoom to the closest size at the start of a round; later zoom changes go
		// through AdjustCamera.
		cam.orthographicSize = cameraSize1;
		landingFar 	= true;
		landing 	= false;
	}

	/// <summary>
	/// Picks three distinct indices by rejection sampling, then enables the chosen platforms and
	/// disables the rest.
	/// </summary>
	void RandomLandingPlaces() {
		// Seeded with -1, which no valid index can equal, so the first draws never count as
		// duplicates.
		int[] actualPosition = new int[] { -1,-1,-1};
		int value = 0;
		bool unique;
		for (int i = 0; i < actualPosition.Length; i++) {
			unique = false;
			// Redraws until the value is not already taken; with fewer than three platforms this
			// loop cannot finish.
			while (!unique){
				value = Random.Range (0, landingPlaces.Length);
				unique = true;
				for (int j = 0; j < actualPosition.Length; j++) { if (value == actualPosition [j]) { unique = false; break;	} }
			}
			actualPosition [i] = value;
		}
		for(int i = 0; i < landingPlaces.Length; i++){
			unique = false;
			for (int j = 0; j < actualPosition.Length; j++) { if (actualPosition [j] == i) { unique = true; break;	} }
			// Prepare(true) also rerolls the platform's point value, and Prepare(false) sets it to
			// 0.
			landingPlaces [i].Prepare (unique);
		}
	}

	void PositionTheLander(){
		lander.gameObject.GetComponent<Transform> ().localRotation = initialRot;
		// Places the lander at a random X between -1800 and 1800 and at a height of 1000.
		lander.gameObject.GetComponent<Transform> ().localPosition = new Vector3 (Random.Range(-1800f, 1800f), 1000f, 0);
		// The pair of toggles leaves isKinematic at its previous value.
		rgLander.isKinematic = !rgLander.isKinematic;
		rgLander.isKinematic = !rgLander.isKinematic;
	}

	/// <summary>
	/// With the default values, a distance of 250 is below cameraClose3 (300) but at least
	/// cameraClose2 (200), so it picks cameraSize3 (300). The banner is hidden in the farthest
	/// band, shown in the two closest bands, and left as it was in the middle band.
	/// </summary>
	void SetCameraOrthographic(float _distance) {
		if (!landing) {
			if (_distance >= cameraClose3) {
				AdjustCamera (cameraSize4);	
				if (admobController != null) {
					admobController.HideBanner ();
				}
			} else if (_distance >= cameraClose2) {
				AdjustCamera (cameraSize3);
			}else if (_distance >= cameraClose1) {
				AdjustCamera (cameraSize2);
				if (admobController != null) { admobController.ShowBanner ();}
			} else {
				AdjustCamera (cameraSize1);
				if (admobController != null) { admobController.ShowBanner ();}
			}
		} else {
			AdjustCamera (cameraSize1);
			if(admobController != null ){admobController.ShowBanner();}
		}
	}

	/// <summary>
	/// Moves the zoom at most speedZoom per call and clamps instead of overshooting. Going from 100
	/// to 300 with a step of 3 takes 66 steps to reach 298, and the 67th step lands exactly on 300.
	/// </summary>
	void AdjustCamera(float camSize) {
		if (cam.orthographicSize != camSize) {
			if (cam.orthographicSize > camSize) {
				if (cam.orthographicSize - speedZoom < camSize) cam.orthographicSize = camSize;
				else cam.orthographicSize -= speedZoom;
			} else if (cam.orthographicSize < camSize) {
				if (cam.orthographicSize + speedZoom > camSize) cam.orthographicSize = camSize;
				else cam.orthographicSize += speedZoom;
			}
		}
	}

	public void disableSmoothCamera(){ cam.gameObject.GetComponent<SmoothCamera> ().enabled = false; }
	public void enableSmoothCamera(){ 
		// The camera snaps to the lander before smoothing resumes, so it does not visibly drift
		// across the map.
		cam.gameObject.GetComponent<SmoothCamera> ().moveNow();
		cam.gameObject.GetComponent<SmoothCamera> ().enabled = true; 
	}

	void CalculateSpeed(){
		landerVelocity = rgLander.velocity;
		// Flips the Y sign so that a descent shows as a positive vertical speed; the magnitude
		// check below is unaffected by the flip.
		landerVelocity.y = -1 * landerVelocity.y;
		PrintSpeed(landerVelocity.x, landerVelocity.y);
	}

	void PrintSpeed(float speedX, float speedY) {
		txtHorSpeed.text = speedX.ToString ("00");
		txtVerSpeed.text = speedY.ToString ("00");
		// Compares total speed, not either axis alone: for example X = 20 and Y = 25 give a
		// magnitude of about 32, which is above the limit of 30 and turns both texts red.
		if (landerVelocity.magnitude > MAX_SPEED_LANDING) {
			txtHorSpeed.color = Color.red;
			txtVerSpeed.color = Color.red;
		} else {
			txtHorSpeed.color = Color.white;
			txtVerSpeed.color = Color.white;
		}
	}

	void UpdateTimer() {
		if (pauseTime) {return;}
		timer += Time.deltaTime; 
		timerInt = (int)timer;
		// Shows minutes and zero-padded seconds, so 125 seconds displays as "2:05".
		txtTime.text = (timerInt/60).ToString("0") + ":" + (timerInt % 60).ToString("00");
	}

	/// <summary>
	/// Called when the lander touches down; validLandingPlace comes from the caller and is then
	/// narrowed by the platform's own state.
	/// </summary>
	public void OnLanding(bool validLandingPlace, float magnitudeImpact) {
		landing = true;
		interstitialCount++;
		if(admobController != null) {admobController.ShowBanner ();}
		pauseTime = true;
		int pointValueLanded = 0;
		//Customize landing case
		if (validLandingPlace) {
			// Reads the points from the colliding platform; if several are colliding the last one
			// wins, and if none is colliding the caller's flag stands and the points stay 0. For
			// example, a 4x platform gives 200 points and the label "50 x 4".
			for (int i = 0; i < landingPlaces.Length; i++) {
				if (landingPlaces [i].getColliding ()) {
					validLandingPlace = landingPlaces [i].isItInGame (); //Update validLandingPlace by whether this platform is in game
					pointValueLanded = LANDING_SCORE * landingPlaces [i].getPointValue ();
					txtLanding.text = "" + LANDING_SCORE + " x " + landingPlaces [i].getPointValue ();
					lblLanding.text = "" + pointValueLanded;
				}
			}
		}
		// Runs after the point value has been read, because Prepare(false) resets every platform's
		// value to 0.
		TurnOffTexts ();
		// Explodes when the platform is not in play or the impact exceeds MAX_SPEED_LANDING;
		// otherwise the landing scores.
		if (!validLandingPlace || magnitudeImpact > MAX_SPEED_LANDING) {
			StartCoroutine (Explode ());
		} else {

			rgLander.isKinematic = true; 							//Stops Inpulse force from rigidbody

			actualScore = actualScore + pointValueLanded;				//Adds POINTS
			txtScore.text = "" + actualScore; 				//Prints
			txtPointsSucessful.text = "" + actualScore; 				//Prints
			// The best score is kept in PlayerPrefs under "record" and defaults to 0.
			int record = PlayerPrefs.GetInt ("record", 0);
			if (actualScore > record) {
				// The text is built as Portuguese|English|Spanish so that Translate.Refresh,
				// called right after, keeps only the segment for the system language.
				txtNewRecordSucessful.text =  "Novo Recorde "+actualScore+"|"; 			//Prints
				txtNewRecordSucessful.text = txtNewRecordSucessful.text + "New Record "+actualScore+"|"; 			//Prints
				txtNewRecordSucessful.text = txtNewRecordSucessful.text + "Nuevo Recorde "+actualScore; 			//Prints
				txtNewRecordSucessful.GetComponent<Translate> ().Refresh ();
				PlayerPrefs.SetInt ("record", actualScore);
			} else {
				txtNewRecordSucessful.text =  "Recorde "+record+"|"; 			//Prints
				txtNewRecordSucessful.text = txtNewRecordSucessful.text + "Record "+record+"|"; 			//Prints
				txtNewRecordSucessful.text = txtNewRecordSucessful.text + "Recorde "+record; 			//Prints
				txtNewRecordSucessful.GetComponent<Translate> ().Refresh ();
			}
			LandingSucessful ();
		}
	}

	void TurnOffTexts() {
		for (int i = 0; i < landingPlaces.Length; i++) {
			landingPlaces [i].Prepare (false);
		}
	}

	/// <summary>
	/// Coroutine that uses the same record logic as a successful landing, then waits 1.5 seconds so
	/// the explosion can play before the game over screen appears.
	/// </summary>
	IEnumerator Explode() {
		lander.GetComponent<CharacterController>().Explode();			//Calls explosion animation on lander
		txtPointsGameOver.text = "" + actualScore;
		int actualRecord = PlayerPrefs.GetInt("record", 0);
		if (actualScore > actualRecord) {
			txtNewRecordGameOver.text = "Novo Recorde "+actualScore+"|"; 			//Prints
			txtNewRecordGameOver.text = txtNewRecordGameOver.text + "New Record "+actualScore+"|"; 			//Prints
			txtNewRecordGameOver.text = txtNewRecordGameOver.text + "Nuevo Recorde "+actualScore; 			//Prints
			txtNewRecordGameOver.GetComponent<Translate> ().Refresh ();
			PlayerPrefs.SetInt ("record", actualScore);
		}else {
			txtNewRecordGameOver.text = "Recorde "+actualRecord+"|"; 			//Prints
			txtNewRecordGameOver.text = txtNewRecordGameOver.text + "Record "+actualRecord+"|"; 			//Prints
			txtNewRecordGameOver.text = txtNewRecordGameOver.text + "Recorde "+actualRecord; 			//Prints
			txtNewRecordGameOver.GetComponent<Translate> ().Refresh ();
		}
		yield return new WaitForSeconds(1.5f);							//Wait for 1.5s
		goGameOverScreen.SetActive(true);								//Activate GameOver screen
	}

	void LandingSucessful(){
		goLandingScreen.SetActive (true);
		goLandingScreen.GetComponent<PointsAnimation> ().Animate ();
	}
		
	/// <summary>
	/// Continue keeps the score and the timer; only the lander and the round are reset.
	/// </summary>
	public void OnContinueClick() {
		if(interstitialCount >= 4){ interstitialCount = 0; if(admobController != null ){admobController.ShowInterstitial();} }
		lander.GetComponent<CharacterController> ().NewRound ();
		PrepareGame ();
	}

	/// <summary>
	/// Retry clears the timer, the score and its text before preparing a new round.
	/// </summary>
	public void OnRetryClick() {
		if(interstitialCount >= 4){ interstitialCount = 0; if(admobController != null ){admobController.ShowInterstitial();} }
		lander.GetComponent<CharacterController> ().Restart ();
		timer = 0;
		actualScore = 0;
		txtScore.text = "0";
		PrepareGame();
	}

	public void OnMenuClick() {
		if(interstitialCount >= 4){ interstitialCount = 0; if(admobController != null ){admobController.ShowInterstitial();} }
		// Loads build index 0.
		SceneManager.LoadScene (0);
	}
}
