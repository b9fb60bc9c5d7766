/*
 * Drives the game scene and checks round start, steering, the HUD, camera follow and zoom, scoring
 * and the saved record, crashes, the Continue, Retry and Menu buttons, ads and the scene's
 * animations. The private properties look objects up by name on every access, so they stay current
 * after Continue or a scene reload. Touchdown and Land place the lander and step frames until
 * Global.collisionStatus leaves NONE, so each landing test inspects the state at the touchdown
 * frame. Frames advances the player loop one step at a time, so the frame counts in the assertions
 * are exact.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : SceneTest {

	/// <summary>
	/// Passing 1 makes the base constructor load scene index 1 and run one frame before each test.
	/// </summary>
	public GameTests () : base (1) { }

	Engine engine { get { return Find<Engine> ("SceneController"); } }
	Transform lander { get { return engine.lander.transform; } }
	Rigidbody body { get { return engine.lander.GetComponent<Rigidbody> (); } }
	Admob admob { get { return Find<Admob> ("AdmobController"); } }
	/// <summary>
	/// Recomputed on each access, so after Continue it reflects the new round's platforms; the
	/// round-start test expects exactly three.
	/// </summary>
	TextAnimation[] lit { get { return engine.landingPlaces.Where (place => place.isItInGame ()).ToArray (); } }

	/// <summary>Puts the lander just over a surface falling at speed, and runs to the touchdown.</summary>
	void Touchdown (float x, float surface, float speed) {
		// The lander starts 11 units above the surface, e.g. surface 20 puts it at y 31.
		lander.position = new Vector3 (x, surface + 11, 0);
		body.velocity = new Vector3 (0, -speed, 0);
		// Steps at most 120 frames and stops on the first frame that records a collision; with no
		// collision it returns after 120 and later assertions fail.
		for (int i = 0; i < 120 && Global.collisionStatus == Global.CollisionStatus.NONE; i++) Frames (1);
	}

	/// <summary>
	/// Uses surface height 20 and a default speed of 10, which the scoring tests treat as soft; the
	/// crash case uses 40.
	/// </summary>
	void Land (TextAnimation place, float speed = 10) { Touchdown (place.transform.position.x, 20, speed); }

	[Fact]
	public void RoundStartPlacesTheLanderAndLightsThreePlatforms () {
		// After the constructor's single frame the lander sits just below y 1000, having begun to
		// fall.
		Assert.InRange (lander.position.y, 999.9f, 1000f);
		Assert.InRange (lander.position.x, -1800f, 1800f);
		Assert.Equal (3, lit.Length);
		// Two objects share the name "City"; renaming the first one found lets Find reach the
		// second, so both cities' label arrays are checked.
		GameObject left = GameObject.Find ("City");
		left.name = "Left city";
		TextAnimation[][] cities = { left.GetComponent<UpdateCityValues> ().textAnimationList, Find<UpdateCityValues> ("City").textAnimationList };
		for (int i = 0; i < engine.landingPlaces.Length; i++) {
			TextAnimation place = engine.landingPlaces [i];
			Text text = place.GetComponent<Text> ();
			// Each platform's label is enabled exactly when the platform is in play.
			Assert.Equal (place.isItInGame (), text.enabled);
			if (!place.isItInGame ()) continue;
			Assert.InRange (place.getPointValue (), 2, 5);
			// The label is the multiplier followed by "x", e.g. 3 gives "3x".
			Assert.Equal (place.getPointValue () + "x", text.text);
			// City copies are indexed in step with landingPlaces, so copy i must mirror platform
			// i.
			foreach (TextAnimation[] city in cities) Assert.Equal (text.text, city [i].GetComponent<Text> ().text);
		}
		Assert.All (cities, city => Assert.Equal (3, city.Count (copy => copy.GetComponent<Text> ().enabled)));
		Assert.False (engine.goLandingScreen.activeSelf);
		Assert.False (engine.goGameOverScreen.activeSelf);
		// At round start the camera size is 3 more than cameraSize1.
		Assert.Equal (engine.cameraSize1 + 3, engine.mainCamera.orthographicSize);
		Assert.False (admob.bannerShowing);
	}

	[Fact]
	public void AxesSteerTheLanderAndTheHudShowsAltitudeSpeedsAndTime () {
		lander.position = new Vector3 (0, 500, 0);
		body.velocity = Vector3.zero;
		Input.SetAxis ("Horizontal", 1);
		Input.SetAxis ("Vertical", 1);
		Frames (60);
		// From rest, 60 frames of full right and up input give a horizontal speed near 5 and a
		// small descent between 0.3 and 0.6, so the thrust nearly cancels the fall.
		Assert.InRange (body.velocity.x, 4.9f, 5.1f);
		Assert.InRange (body.velocity.y, -0.6f, -0.3f);
		// Altitude is lander y in three digits, e.g. 42.7 would read "043".
		Assert.Equal (lander.position.y.ToString ("000"), engine.txtAltitude.text);
		// Speeds show as two-digit magnitudes: 5 reads "05" and a 0.4 descent reads "00".
		Assert.Equal ("05", engine.txtHorSpeed.text);
		Assert.Equal ("00", engine.txtVerSpeed.text);
		Assert.Equal (Color.white, engine.txtVerSpeed.color);
		// Sixty frames plus the constructor's one count as one second, shown as minutes:seconds.
		Assert.Equal ("0:01", engine.txtTime.text);
		body.velocity = new Vector3 (0, -40, 0);
		Frames (1);
		Assert.Equal ("40", engine.txtVerSpeed.text);
		// A 40 descent reads "40" and turns the readout red, while the 0.4 descent above stayed
		// white.
		Assert.Equal (Color.red, engine.txtVerSpeed.color);
	}

	[Fact]
	public void CameraFollowsAboveItsFloorAndZoomsByPlatformDistance () {
		lander.position = new Vector3 (0, 500, 0);
		Frames (60);
		Transform camera = engine.mainCamera.transform;
		Assert.InRange (camera.position.x - lander.position.x, -1f, 1f);
		Assert.InRange (camera.position.y - lander.position.y, 0f, 3f);
		// Kinematic so physics leaves the hand-placed lander where it is.
		body.isKinematic = true;
		lander.position = new Vector3 (0, 11, 0);
		Frames (60);
		// With the lander at y 11 the camera stops between 30 and 30.5, its floor.
		Assert.InRange (camera.position.y, 30f, 30.5f);

		Vector3 marker = lit [0].referenceSphere.transform.position;
		// Each pair is a height above the lit platform's marker and the size expected there, from
		// farthest to nearest, e.g. 405 gives 350 and 55 gives 100.
		foreach ((float height, float size) in new[] { (405f, 350f), (255f, 300f), (155f, 200f), (55f, 100f) }) {
			lander.position = marker + new Vector3 (0, height, 0);
			Frames (100);
			Assert.Equal (size, engine.mainCamera.orthographicSize);
		}
		body.isKinematic = false;
		// Touchdown at x 0 on the ground; after it the zoom holds at 100.
		Touchdown (0, 0, 10);
		Frames (100);
		Assert.Equal (100f, engine.mainCamera.orthographicSize);
	}

	[Fact]
	public void SoftTouchdownOnALitPlatformScoresAndSavesTheRecord () {
		int multiplier = lit [0].getPointValue ();
		Land (lit [0]);
		Assert.True (engine.goLandingScreen.activeSelf);
		Assert.Equal (Vector3.zero, body.velocity);
		// Points are 50 times the multiplier, e.g. multiplier 3 gives "50 x 3", a score of 150,
		// and with no earlier record 150 is saved under "record".
		Assert.Equal ("50 x " + multiplier, engine.txtLanding.text);
		Assert.Equal ("" + 50 * multiplier, engine.txtScore.text);
		Assert.Equal ("New Record " + 50 * multiplier, engine.txtNewRecordSucessful.text);
		Assert.Equal (50 * multiplier, PlayerPrefs.GetInt ("record", 0));
		Frames (1);
		// One frame after landing the label is counting up and reads "2"; 150 frames later it
		// shows the full points.
		Assert.Equal ("2", engine.lblLanding.text);
		Frames (150);
		Assert.Equal ("" + 50 * multiplier, engine.lblLanding.text);
		Assert.Equal ("" + 50 * multiplier, engine.txtPointsSucessful.text);
	}

	[Fact]
	public void LowerScoreKeepsTheSavedRecord () {
		// Higher than one landing can earn with multipliers 2 to 5 (at most 250), so the text
		// shows the old record without "New".
		PlayerPrefs.SetInt ("record", 10000);
		Land (lit [0]);
		Assert.Equal ("Record 10000", engine.txtNewRecordSucessful.text);
		Assert.Equal (10000, PlayerPrefs.GetInt ("record", 0));
	}

	/// <summary>
	/// The text holds one part per language split by "|", in the order pt, en, es that the cases
	/// show; the LANG prefix picks the part, and a missing Spanish part falls back to English.
	/// </summary>
	[Theory]
	[InlineData ("pt_BR", "Novo|New|Nuevo", "Novo")]
	[InlineData ("en_US", "Novo|New|Nuevo", "New")]
	[InlineData ("es_ES", "Novo|New|Nuevo", "Nuevo")]
	[InlineData ("es_ES", "Novo|New", "New")]
	public void TranslateKeepsTheDeviceLanguagePart (string lang, string text, string expected) {
		Environment.SetEnvironmentVariable ("LANG", lang);
		engine.txtNewRecordSucessful.text = text;
		engine.txtNewRecordSucessful.GetComponent<Translate> ().Refresh ();
		Assert.Equal (expected, engine.txtNewRecordSucessful.text);
	}

	[Theory]
	[InlineData ("lit", 40)]
	[InlineData ("unlit", 10)]
	[InlineData ("ground", 10)]
	public void FastOrMisplacedTouchdownExplodesThenShowsGameOver (string where, float speed) {
		// "ground" lands at x 0 on surface 0; the others land on a lit platform at 40 or an unlit
		// one at 10.
		if (where == "ground") Touchdown (0, 0, speed);
		else Land (where == "lit" ? lit [0] : engine.landingPlaces.First (place => !place.isItInGame ()), speed);
		Assert.True (engine.lander.GetComponent<CharacterController> ().explosion.activeSelf);
		Assert.False (engine.goLandingScreen.activeSelf);
		// No points and no record yet, so game over shows "0" and "Record 0".
		Assert.Equal ("0", engine.txtPointsGameOver.text);
		Assert.Equal ("Record 0", engine.txtNewRecordGameOver.text);
		// The game-over screen appears between 85 and 95 frames after the crash.
		Frames (85);
		Assert.False (engine.goGameOverScreen.activeSelf);
		Frames (10);
		Assert.True (engine.goGameOverScreen.activeSelf);
	}

	[Fact]
	public void ContinueStartsANewRoundKeepingScoreAndTime () {
		// The 120 frames let the timer show "0:02" after Continue, showing that time carries over
		// between rounds.
		Frames (120);
		int first = 50 * lit [0].getPointValue ();
		Land (lit [0]);
		Assert.False (engine.mainCamera.GetComponent<SmoothCamera> ().enabled);
		// Tilted so the check below proves that Continue resets the rotation.
		lander.localRotation = Quaternion.Euler (new Vector3 (0, 0, 30));
		Assert.True (Scenes.Click ("Continue"));
		// Continue snaps the camera 6.5 behind the lander in z.
		Assert.Equal (lander.position + new Vector3 (0, 0, -6.5f), engine.mainCamera.transform.position);
		Assert.False (engine.goLandingScreen.activeSelf);
		Assert.Equal (1000f, lander.position.y);
		Assert.Equal (Quaternion.identity, lander.localRotation);
		Assert.Equal (3, lit.Length);
		Assert.Equal (engine.cameraSize1, engine.mainCamera.orthographicSize);
		Frames (1);
		Assert.True (body.velocity.y < 0);
		Assert.Equal ("0:02", engine.txtTime.text);
		int second = 50 * lit [0].getPointValue ();
		Land (lit [0]);
		// The label shows only this round's points, while the totals add both rounds.
		Frames (150);
		Assert.Equal ("" + second, engine.lblLanding.text);
		Assert.Equal ("" + (first + second), engine.txtPointsSucessful.text);
		Assert.Equal ("" + (first + second), engine.txtScore.text);
	}

	[Fact]
	public void RetryStartsAFreshRunAndKeepsTheRecord () {
		Frames (120);
		int points = 50 * lit [0].getPointValue ();
		Land (lit [0]);
		Scenes.Click ("Continue");
		// A crash in the second round; 95 frames lets the game-over screen show the first round's
		// points.
		Touchdown (0, 0, 10);
		Frames (95);
		Assert.Equal ("" + points, engine.txtPointsGameOver.text);
		Assert.Equal ("Record " + points, engine.txtNewRecordGameOver.text);
		Assert.True (Scenes.Click ("Retry"));
		// Retry zeroes score and time, but the saved record keeps the earlier points.
		Frames (1);
		Assert.Equal ("0", engine.txtScore.text);
		Assert.Equal ("0:00", engine.txtTime.text);
		Assert.False (engine.goGameOverScreen.activeSelf);
		Assert.True (body.velocity.y < 0);
		Assert.Equal (points, PlayerPrefs.GetInt ("record", 0));
	}

	[Fact]
	public void MenuReturnsToTheMenuScene () {
		Land (lit [0]);
		Assert.True (Scenes.Click ("Menu"));
		Frames (1);
		// Menu loads scene 0, recognised by its Play button.
		Assert.Equal (0, SceneManager.activeSceneIndex);
		Assert.NotNull (GameObject.Find ("Play"));
	}

	[Fact]
	public void BannerShowsNearPlatformsAndAnInterstitialFollowsTheFourthRound () {
		Assert.False (admob.bannerShowing);
		body.isKinematic = true;
		// 55 above the marker shows the banner; 300 higher hides it again.
		lander.position = lit [0].referenceSphere.transform.position + new Vector3 (0, 55, 0);
		Frames (1);
		Assert.True (admob.bannerShowing);
		lander.position = lander.position + new Vector3 (0, 300, 0);
		Frames (1);
		Assert.False (admob.bannerShowing);
		body.isKinematic = false;
		// Each landing shows the banner and each Continue hides it; the one interstitial appears
		// only after the fourth Continue.
		for (int round = 0; round < 4; round++) {
			Land (lit [0]);
			Assert.True (admob.bannerShowing);
			Assert.Equal (0, admob.interstitialsShown);
			Scenes.Click ("Continue");
			Assert.False (admob.bannerShowing);
		}
		Assert.Equal (1, admob.interstitialsShown);
	}

	[Fact]
	public void PropellerSpinsAroundItsAxis () {
		Transform propeller = GameObject.Find ("Propeller").transform;
		Quaternion before = propeller.localRotation;
		Frames (15);
		// After 15 frames the local right axis points opposite its start while up is unchanged, an
		// odd number of half turns about up.
		Assert.InRange ((propeller.localRotation * Vector3.right + before * Vector3.right).magnitude, 0f, 0.01f);
		Assert.InRange ((propeller.localRotation * Vector3.up - Vector3.up).magnitude, 0f, 0.01f);
	}

	[Fact]
	public void CarTurnsAtReference1AndIsReplacedAtReference2 () {
		// Renamed so the replacement, which takes one of the Sedan_01 to 03 names, can be told
		// apart.
		GameObject first = GameObject.Find ("SM_Veh_Car_Sedan_01");
		first.name = "First car";
		// Waits for the car to pass z 260, then counts the frames it needs to reach z 300.
		for (int i = 0; i < 1500 && first.transform.position.z <= 260; i++) Frames (1);
		int secondLeg = 0;
		for (; secondLeg < 1500 && first.transform.position.z < 300; secondLeg++) Frames (1);
		Assert.InRange (secondLeg, 30, 300);		// the new leg starts slowly, not at full speed
		Assert.InRange (first.transform.position.x, 420f, 441f);
		for (int i = 0; i < 1500 && GameObject.Find ("First car") != null; i++) Frames (1);
		Assert.Null (GameObject.Find ("First car"));
		// Exactly one of the three names exists, and that car starts at (-440, 7, 260).
		GameObject next = Enumerable.Range (1, 3).Select (i => GameObject.Find ("SM_Veh_Car_Sedan_0" + i)).Single (car => car != null);
		Assert.Equal (new Vector3 (-440, 7, 260), next.transform.position);
	}

	[Fact]
	public void HintFadesFromGoldToClearAndBackEachRound () {
		Text hint = Find<Text> ("Hint text");
		Assert.Equal (0.79f, hint.color.g);
		// Alpha starts near 4, above 1, and reaches 0 after 240 frames.
		Assert.InRange (hint.color.a, 3.9f, 4f);
		Frames (240);
		Assert.InRange (hint.color.a, -0.1f, 0f);
		Land (lit [0]);
		Scenes.Click ("Continue");
		Frames (1);
		// After Continue the fade restarts, reading 2 to 2.5 one frame in.
		Assert.InRange (hint.color.a, 2f, 2.5f);
	}

	[Fact]
	public void FpsCounterShowsEveryThirtyFrames () {
		Text fps = Find<Text> ("FPS");
		// With the constructor's frame this is frame 29, so nothing is shown yet; frame 30 writes
		// the rate twice, each formatted with "F".
		Frames (28);
		Assert.Equal ("", fps.text);
		Frames (1);
		string sixty = 60f.ToString ("F");
		Assert.Equal (sixty + " (" + sixty + ")", fps.text);
	}

	[Fact]
	public void HudHeightStretchesByTheScreenAspectUpToTheCap () {
		// Each case sets the screen and reloads the scene: 1024 by 768 gives 1.3333, while 1280 by
		// 720 would give about 1.78 but is capped at 1.34.
		foreach ((int width, int height, float ratio) in new[] { (1024, 768, 1.3333f), (720, 1280, 1.34f) }) {
			Screen.width = width;
			Screen.height = height;
			Scenes.Load (1);
			Frames (1);
			Assert.InRange (GameObject.Find ("HUD").transform.localScale.y, ratio - 0.001f, ratio + 0.001f);
		}
	}

	[Fact]
	public void DebugReadoutsShowRayDistances () {
		body.isKinematic = true;
		// Placed 505 above the first platform's marker, whether it is lit or not; the readouts
		// show 500 and 490 rather than 505.
		lander.position = engine.landingPlaces [0].referenceSphere.transform.position + new Vector3 (0, 505, 0);
		Frames (1);
		Assert.Equal ("Landing 1: 500", Find<Text> ("Debug 1").text);
		Assert.Equal ("490", Find<Text> ("Lander info").text);
	}
}
