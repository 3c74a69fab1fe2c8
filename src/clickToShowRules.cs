/*
 * On click, applies left-align and vertical-centre rules, passing count 2 to match the array, then
 * toasts, but only if an instance exists.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour {
	
	void OnMouseDown () {
		AdmobVNTIS sam = AdmobVNTIS._get();
		if(sam != null){
		AdmobVNTIS.Rules[] rules = { AdmobVNTIS.Rules.ALIGN_PARENT_LEFT, AdmobVNTIS.Rules.CENTER_VERTICAL };
		sam.setRules(rules, 2);
		Toast.showText("You've just clicked rules",Toast.LENGTH_SHORT);
		}
	}
}
