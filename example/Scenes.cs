// The engine's part, done by hand: the menu and game scenes and the prefabs, built in code from
// blank placeholder objects (no art) wired to the game's scripts in src/.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>A button on screen: `click NAME` presses it while its object is active.</summary>
public class Button : MonoBehaviour {
	/// <summary>
	/// Set by AddButton; Scenes.Click runs it.
	/// </summary>
	public System.Action onClick;
}

public static class Scenes {

	/// <summary>
	/// One entry per landing pad, 600 apart. Its length also sizes Engine.landingPlaces and the
	/// City labels, so index i in each refers to the same pad.
	/// </summary>
	public static readonly float[] platformX = { -1500, -900, -300, 300, 900, 1500 };

	public static void Register () {
		// Each builder runs later, when EndOfFrame carries out a pending load of its index.
		SceneManager.Register (0, BuildMenu);
		SceneManager.Register (1, BuildGame);
		Resources.Register (new Prefab ("City", BuildCity));
		for (int i = 1; i <= 3; i++) {
			// Declared inside the loop so each lambda captures its own name; capturing i instead
			// would give all three the value 4 left after the loop.
			string name = "SM_Veh_Car_Sedan_0" + i;
			Resources.Register (new Prefab (name, () => BuildCar (name)));
		}
	}

	/// <summary>Replaces whatever is loaded with scene index, as a scene load does.</summary>
	public static void Load (int index) {
		SceneManager.LoadScene (index);
		// LoadScene only marks the load as pending; running EndOfFrame now builds the scene before
		// the first frame, so show works straight away.
		PlayerLoop.EndOfFrame ();
	}

	/// <summary>Presses the button of that name if it is on screen.</summary>
	public static bool Click (string name) {
		// Find skips inactive objects, so buttons on a hidden screen do not respond. Of the two
		// Menu buttons, the landing screen's is found first when both screens are active, because
		// it was created first.
		Button button = GameObject.Find (name)?.GetComponent<Button> ();
		button?.onClick ();
		return button != null;
	}

	static GameObject Make (string name, Transform parent, float x = 0, float y = 0, float z = 0) {
		GameObject gameObject = new GameObject (name);
		gameObject.transform.parent = parent;
		// Set after the parent, so x, y and z are relative to it.
		gameObject.transform.localPosition = new Vector3 (x, y, z);
		return gameObject;
	}

	static void Box (GameObject gameObject, float width, float height, float depth, bool trigger = false) {
		// The box is centred on the object; a trigger box reports overlaps but does not stop a
		// moving body.
		Collider box = gameObject.AddComponent<Collider> ();
		box.size = new Vector3 (width, height, depth);
		box.isTrigger = trigger;
	}

	static Text Label (string name, Transform parent, string text = "") {
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static void AddButton (string name, Transform parent, System.Action onClick) {
		Make (name, parent).AddComponent<Button> ().onClick = onClick;
	}

	static void BuildMenu () {
		GameObject camera = Make ("Main Camera", null, 0, 50, -300);
		camera.AddComponent<Camera> ().orthographicSize = 100;
		MainMenu_Camera menu = camera.AddComponent<MainMenu_Camera> ();
		menu.target = Make ("Menu target", null).transform;
		menu.speed = 20;
		menu.buttonClick = new AudioClip ();
		menu.audioSource = camera.AddComponent<AudioSource> ();
		AddButton ("Play", null, menu.OnPlayClick);
		AddButton ("MoreGames", null, menu.OnMoreGames);
	}

	static void BuildGame () {
		// CharacterController looks up its Engine by the name SceneController.
		Engine engine = Make ("SceneController", null).AddComponent<Engine> ();
		Make ("AdmobController", null).AddComponent<Admob> ();

		// Starts 1000 up; with its 20-unit box, its bottom is at 990.
		GameObject lander = Make ("Lander", null, 0, 1000, 0);
		lander.AddComponent<Rigidbody> ();
		Box (lander, 20, 20, 20);
		CharacterController controller = lander.AddComponent<CharacterController> ();
		controller.explosion = Make ("Explosion", lander.transform);
		// Hidden until CharacterController.Explode shows it; NewRound hides it again.
		controller.explosion.SetActive (false);
		HeliceRotation propeller = Make ("Propeller", lander.transform, 0, 12, 0).AddComponent<HeliceRotation> ();
		propeller.vectorRotation = Vector3.up;
		propeller.speed = 720;
		engine.lander = lander;
		engine.referenceSphere = Make ("Reference sphere", null);

		GameObject camera = Make ("Main Camera", null, 0, 1000, -6.5f);
		engine.mainCamera = camera.AddComponent<Camera> ();
		camera.AddComponent<SmoothCamera> ().lookAt = lander.transform;

		// Top face at y 0 (centre -50, height 100), wide enough for every pad from -1500 to 1500.
		Box (Make ("Ground", null, 0, -50, 0), 20000, 100, 2000);
		engine.landingPlaces = new TextAnimation[platformX.Length];
		GameObject[] markers = new GameObject[platformX.Length];
		for (int i = 0; i < platformX.Length; i++) {
			GameObject pad = Make ("Pad " + platformX [i], null, platformX [i], 10, 0);
			// CharacterController passes true to Engine.OnLanding only when the touched object has
			// this tag. The pad's solid box spans y 0 to 20.
			pad.tag = "LandingPlace";
			Box (pad, 120, 20, 120);
			GameObject place = Make ("Platform " + platformX [i], null, platformX [i], 30, 0);
			place.AddComponent<Text> ();
			// A trigger spanning y 20 to 40, just above the pad top, so the descending lander
			// enters it before it touches the pad.
			Box (place, 120, 20, 120, true);
			markers [i] = Make ("Marker " + platformX [i], null, platformX [i], 25, 0);
			// NameToLayer gives the UI_Landing layer; the marker's trigger box spans y 20 to 30.
			markers [i].layer = LayerMask.NameToLayer ("UI_Landing");
			Box (markers [i], 10, 10, 10, true);
			engine.landingPlaces [i] = place.AddComponent<TextAnimation> ();
			engine.landingPlaces [i].referenceSphere = markers [i];
		}

		Transform hud = Make ("HUD", null).AddComponent<RatioFixer> ().transform;
		engine.txtAltitude = Label ("Altitude", hud);
		engine.txtHorSpeed = Label ("Horizontal speed", hud);
		engine.txtVerSpeed = Label ("Vertical speed", hud);
		engine.txtScore = Label ("Score", hud, "0");
		engine.txtTime = Label ("Time", hud);
		engine.txtFuel = Label ("Fuel", hud, "100");
		Text fps = Label ("FPS", hud);
		fps.gameObject.AddComponent<dsFPS> ().txtFPS = fps;
		GameObject hint = Make ("Hint", hud);
		hint.AddComponent<invisible> ();
		Label ("Hint text", hint.transform, "Hold Vertical to brake, Horizontal to steer");
		lander.AddComponent<LanderInfo> ().txtAltitude = Label ("Lander info", hud);
		RaycastTest rays = lander.AddComponent<RaycastTest> ();
		rays.debugLand1 = Label ("Debug 1", hud);
		rays.debugLand2 = Label ("Debug 2", hud);
		rays.debugLand3 = Label ("Debug 3", hud);
		// Only the first three markers, at x -1500, -900 and -300.
		rays.landingPlacesPositions = new GameObject[] { markers [0], markers [1], markers [2] };

		GameObject landingScreen = Make ("LandingScreen", hud);
		PointsAnimation points = landingScreen.AddComponent<PointsAnimation> ();
		// The same Text serves PointsAnimation and Engine, so both write to one label.
		points.txtLandingPoints = engine.lblLanding = Label ("Landing points", landingScreen.transform, "0");
		points.txtTotalPoints = engine.txtPointsSucessful = Label ("Total points", landingScreen.transform, "0");
		points.audioSouce = landingScreen.AddComponent<AudioSource> ();
		points.pointsSound = new AudioClip ();
		engine.txtLanding = Label ("Landing", landingScreen.transform);
		engine.txtNewRecordSucessful = Label ("Landing record", landingScreen.transform);
		engine.txtNewRecordSucessful.gameObject.AddComponent<Translate> ();
		// Smooth camera is turned back on after the round restarts, since CharacterController
		// turns it off at the first touch.
		AddButton ("Continue", landingScreen.transform, () => { engine.OnContinueClick (); engine.enableSmoothCamera (); });
		AddButton ("Menu", landingScreen.transform, engine.OnMenuClick);
		// Hidden at start. While hidden, its children are inactive in the hierarchy, so show skips
		// its labels and click cannot reach its buttons.
		landingScreen.SetActive (false);
		engine.goLandingScreen = landingScreen;

		GameObject gameOverScreen = Make ("GameOverScreen", hud);
		engine.txtPointsGameOver = Label ("Game over points", gameOverScreen.transform);
		engine.txtNewRecordGameOver = Label ("Game over record", gameOverScreen.transform);
		engine.txtNewRecordGameOver.gameObject.AddComponent<Translate> ();
		AddButton ("Retry", gameOverScreen.transform, () => { engine.OnRetryClick (); engine.enableSmoothCamera (); });
		AddButton ("Menu", gameOverScreen.transform, engine.OnMenuClick);
		gameOverScreen.SetActive (false);
		engine.goGameOverScreen = gameOverScreen;

		GameObject street = Make ("Street", null, 0, 100, 0);
		GameObject point1 = Make ("Point1", street.transform, 440, -93, 260);
		// The points sit at world (440, 7, 260) and (440, 7, 600), because the street is at y 100.
		point1.tag = "Point1";
		Box (Make ("Reference1", point1.transform), 20, 20, 20, true);
		GameObject point2 = Make ("Point2", street.transform, 440, -93, 600);
		point2.tag = "Point2";
		Box (Make ("Reference2", point2.transform), 20, 20, 20, true);
		// A fresh car from the BuildCar recipe, placed at world zero under the street, then moved
		// to local (-440, -93, 260), mirroring Point1 across x 0.
		GameObject car = Object.Instantiate (Resources.Load ("SM_Veh_Car_Sedan_01"), Vector3.zero, Quaternion.identity, street.transform) as GameObject;
		car.transform.localPosition = new Vector3 (-440, -93, 260);
	}

	static GameObject BuildCity () {
		// Built whenever the City prefab is instantiated: one label with a TextAnimation per pad,
		// in platformX order.
		GameObject city = new GameObject ("City");
		UpdateCityValues values = city.AddComponent<UpdateCityValues> ();
		values.textAnimationList = new TextAnimation[platformX.Length];
		for (int i = 0; i < platformX.Length; i++) {
			values.textAnimationList [i] = Label ("City " + platformX [i], city.transform).gameObject.AddComponent<TextAnimation> ();
		}
		return city;
	}

	static GameObject BuildCar (string name) {
		GameObject car = new GameObject (name);
		car.AddComponent<MovingCar> ();
		Box (car, 10, 10, 10);
		// Kinematic, so physics never moves it, yet its solid box still blocks the lander and
		// forms trigger pairs.
		car.AddComponent<Rigidbody> ().isKinematic = true;
		return car;
	}
}
