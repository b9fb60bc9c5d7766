// Stand-in for the game's AdMob ad controller (not the SDK's code): it keeps whether the banner
// shows and counts the interstitials; no ads.
using UnityEngine;

public class Admob : MonoBehaviour {

	public bool bannerShowing;
	public int interstitialsShown;

	public void ShowBanner () {
		if (!bannerShowing) Debug.Log ("banner shown");
		bannerShowing = true;
	}

	public void HideBanner () {
		if (bannerShowing) Debug.Log ("banner hidden");
		bannerShowing = false;
	}

	public void ShowInterstitial () {
		interstitialsShown++;
		Debug.Log ("interstitial " + interstitialsShown);
	}
}
