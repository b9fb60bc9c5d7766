// The start: loads the menu on the stand-in engine, then runs frames and takes the player's typed
// commands, one a line, until the end of input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	/// <summary>
	/// Printed at start and again for any line that matches no command, an empty line included.
	/// </summary>
	const string Commands = "commands: frames N | axis Horizontal V | axis Vertical V | click NAME | show";

	/// <summary>
	/// Register must run before Load, since Load builds scene 0 at once through the builder
	/// registered under that index; the loop ends when ReadLine returns null at the end of input.
	/// </summary>
	public static void Main () {
		Scenes.Register ();
		Scenes.Load (0);
		Console.WriteLine (Commands);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// RemoveEmptyEntries lets repeated spaces pass, so "frames   10" still gives two
			// words.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length == 0 ? "" : words [0];
			// A negative count parses but steps no frames; each Step advances 1/60 s.
			if (command == "frames" && words.Length == 2 && int.TryParse (words [1], out int frames)) {
				for (int i = 0; i < frames; i++) PlayerLoop.Step ();
			} else if (command == "axis" && words.Length == 3 && (words [1] == "Horizontal" || words [1] == "Vertical")
				&& float.TryParse (words [2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) {
				// The invariant culture reads "0.5" in any locale, and the value is clamped, so
				// "axis Vertical 3" holds 1 until the next axis command.
				Input.SetAxis (words [1], Math.Clamp (value, -1f, 1f));
			} else if (command == "click" && words.Length == 2) {
				// Fails when no active object of that name has a Button, such as a button on a
				// hidden screen.
				if (!Scenes.Click (words [1])) Console.WriteLine (words [1] + " is not on screen");
			} else if (command == "show") {
				Show ();
			} else {
				Console.WriteLine (Commands);
			}
		}
	}

	static void Show () {
		Console.WriteLine ("scene " + SceneManager.activeSceneIndex);
		// An object counts only when its own active flag and every ancestor's are set.
		GameObject[] onScreen = GameObject.all.Where (gameObject => gameObject.activeInHierarchy).ToArray ();
		foreach (Text text in onScreen.Select (gameObject => gameObject.GetComponent<Text> ()).Where (text => text != null && text.enabled)) {
			// Red, green and blue must match exactly; alpha is not checked.
			bool red = text.color.r == 1 && text.color.g == 0 && text.color.b == 0;
			Console.WriteLine (text.name + ": " + text.text + (red ? " (red)" : ""));
		}
		Console.WriteLine ("buttons: " + string.Join (", ", onScreen.Where (gameObject => gameObject.GetComponent<Button> () != null).Select (gameObject => gameObject.name)));
		GameObject lander = GameObject.Find ("Lander");
		if (lander != null) Console.WriteLine ("lander at " + lander.transform.position);
		Camera camera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		Console.WriteLine ("camera at " + camera.transform.position + ", size " + camera.orthographicSize);
		// Only the game scene has an AdmobController, so in the menu no banner line is printed.
		Admob admob = GameObject.Find ("AdmobController")?.GetComponent<Admob> ();
		if (admob != null) Console.WriteLine ("banner " + (admob.bannerShowing ? "shown" : "hidden") + ", interstitials " + admob.interstitialsShown);
	}
}
