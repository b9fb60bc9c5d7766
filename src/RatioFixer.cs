using UnityEngine;

/// <summary>
/// Stretches height by screen aspect relative to 1280x720, capped at 1.34; e.g. a 4:3 screen gives
/// 0.75 x 1280 / 720, about 1.33.
/// </summary>
public class RatioFixer : MonoBehaviour {
	public int workWidth 	= 1280;
	public int workHeight 	= 720;

	// Use this for initialization
	void Start () {
		float idealRatio  = (float) Screen.height / (float) Screen.width;
		float idealWidth  = idealRatio * workWidth;
		float ratioFix	  = idealWidth / workHeight;
		if (ratioFix > 1.34f) { ratioFix = 1.34f; }
		transform.localScale = new Vector3 (1, ratioFix, 1);
		Debug.Log (ratioFix);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
