/*
 * Loads the menu scene, index 0, and checks that the camera orbits a target at a fixed distance
 * while facing it, that Play opens the game scene and that MoreGames opens the store page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest {

	public MenuTests () : base (0) { }

	[Fact]
	public void CameraCirclesItsTargetSidewaysWhileFacingIt () {
		Transform camera = GameObject.Find ("Main Camera").transform;
		Vector3 target = GameObject.Find ("Menu target").transform.position;
		float radius = Vector3.Distance (camera.position, target);
		// After 600 frames the camera has passed x 100, stays within one unit of its starting
		// distance and points its forward axis at the target.
		Frames (600);
		Assert.True (camera.position.x > 100);
		Assert.InRange (Vector3.Distance (camera.position, target), radius - 1, radius + 1);
		Vector3 forward = camera.rotation * new Vector3 (0, 0, 1);
		Assert.InRange ((forward - (target - camera.position).normalized).magnitude, 0f, 0.01f);
	}

	[Fact]
	public void PlayLoadsTheGameScene () {
		Assert.True (Scenes.Click ("Play"));
		Frames (1);
		Assert.Equal (1, SceneManager.activeSceneIndex);
		Assert.NotNull (GameObject.Find ("SceneController"));
	}

	[Fact]
	public void MoreGamesOpensTheStorePage () {
		Scenes.Click ("MoreGames");
		Assert.Equal ("https://play.google.com/store/apps/developer?id=EXAMPLE+STUDIO", Application.lastURL);
	}
}
