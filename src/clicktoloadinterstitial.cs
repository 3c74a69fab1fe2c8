/*
 * Start subscribes to the interstitial's OnAdOpened event so that a long toast appears when the ad
 * opens, and a click shows the interstitial at once. The subscription is skipped when _get returns
 * null.
 */
using UnityEngine;

public class clicktoloadinterstitial : MonoBehaviour {

	void Start () {
		// Add Listener to OpenListener event
		AdmobVNTIS_Interstitial asa = AdmobVNTIS_Interstitial._get();
		if (asa != null) {	
			asa.OnAdOpened += new AdmobVNTIS_Interstitial.listener(callThisMethodWhenAdOpened);	
		}
	}

	void OnMouseDown () {
		// pop the full screen ad right away
		AdmobVNTIS_Interstitial._showInterstitialImmediately();
	}
	
	void callThisMethodWhenAdOpened() {
		// show Toast Text when Full Screen Ad is opened
		Toast.showText("this text show when AdOpened",Toast.LENGTH_LONG);
	}
}
