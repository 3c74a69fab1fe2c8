/*
 * On click, sets banner margins to 0.1 and 0.0, applies one bottom-align rule whose count 1
 * matches the array, and toasts.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour {
	
	void OnMouseDown () {
		AdmobVNTIS sam = AdmobVNTIS._get();
		if(sam != null){
		sam.setMargins(0.1f,0.0f);
		// Rules
		AdmobVNTIS.Rules[] rules = { AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM };
		sam.setRules(rules, 1);
		Toast.showText("You've just clicked margin&align",Toast.LENGTH_SHORT);
		}
	}
}
