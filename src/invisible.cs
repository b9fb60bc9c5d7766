/*
 * Fades a Text, or an Image when there is no Text, in a fixed amber colour as a countdown runs
 * down, and keeps a static list of the live instances so they can be restarted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class invisible : MonoBehaviour {

	/// <summary>
	/// Shared by all instances; each adds itself in Start and removes itself in OnDestroy.
	/// </summary>
	public static List<invisible> invisibleList = new List<invisible>();
	private Text txt;
	private Image img;

	/// <summary>
	/// The alpha follows this value, so a fade starts from 4 and one after Restart starts from 2.5.
	/// </summary>
	private float countdown = 4;
	// Use this for initialization
	void Start () {
		// Listed until destroyed.
		invisibleList.Add (this);
		txt = gameObject.GetComponentInChildren<Text> ();
		if( txt == null ){
			img = gameObject.GetComponentInChildren<Image> ();
		}
	}
		
	// Update is called once per frame
	void Update () {
		// Stops updating once the fade has reached 0 until Restart sets a new countdown.
		if (countdown == 0) {return;}
		countdown -= Time.deltaTime;
		setInvisible (countdown);
		if (countdown <= 0) {
			countdown = 0;
		}
	}

	void setInvisible(float alpha) {
		if (txt != null) {
			txt.color = new Color (1.0f, 0.79f, 0.0f, alpha);
		} 
		if( img != null){
			img.color = new Color (1.0f, 0.79f, 0.0f, alpha);
		}
	}
		
	public void Restart() {
		countdown = 2.5f;
	}

	void OnDestroy () {
		invisibleList.Remove (this);
	}
}
