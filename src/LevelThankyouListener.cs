/*
 * Shows a purchase confirmation popup whose message depends on Variables.isBtnRestoreSource, and
 * removes the popup when its OK button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;



public class LevelThankyouListener : MonoBehaviour {
	public Image successful_purchase_text;
	public Image successul_unlocked_text;


	// Use this for initialization
	void Start () {
		
		// Only one of the two images stays visible.
		if (Variables.isBtnRestoreSource) {
			
			successful_purchase_text.enabled = false;
			
		} else {
			successul_unlocked_text.enabled = false;
		}
		
	}
	
	public void OnOkBtnClick () {
		Destroy (GameObject.FindWithTag ("LevelThankyou"));
		Resources.UnloadUnusedAssets ();

	}
}
