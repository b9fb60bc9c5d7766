using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Loads its scene afresh as the program does, with no saved record, the axes at rest, an
/// English device and a 1280 x 720 screen.</summary>
public abstract class SceneTest : IDisposable {

	readonly string prefs = Path.Combine (Path.GetTempPath (), "lander-test-" + Guid.NewGuid ());

	protected SceneTest (int scene) {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable ("LANG", "en_US.UTF-8");
		Input.SetAxis ("Horizontal", 0);
		Input.SetAxis ("Vertical", 0);
		Screen.width = 1280;
		Screen.height = 720;
		Scenes.Register ();
		Scenes.Load (scene);
		Frames (1);
	}

	public void Dispose () { File.Delete (prefs); }

	protected static void Frames (int count) {
		for (int i = 0; i < count; i++) PlayerLoop.Step ();
	}

	protected static T Find<T> (string name) where T : class { return GameObject.Find (name).GetComponent<T> (); }
}
