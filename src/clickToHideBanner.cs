/*
 * On click, hides the banner ad and shows a short confirmation toast.
 */
using UnityEngine;

public class clickToHideBanner : MonoBehaviour {

	void OnMouseDown () {
		AdmobVNTIS._hideBanner();
		Toast.showText("You've just clicked hideBanner",Toast.LENGTH_SHORT);
	}
}
