/*
 * On click, sets banner margins to 0.3 and 0.3 and toasts, but only if an instance exists.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour {
	
	void OnMouseDown () {
		AdmobVNTIS sam = AdmobVNTIS._get();
		if(sam != null){
		sam.setMargins(0.3f,0.3f);
		Toast.showText("You've just clicked margin",Toast.LENGTH_SHORT);
		}
	}
}
