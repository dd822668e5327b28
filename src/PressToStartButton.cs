/*
 * In Awake, triggers the start prompt that matches the platform: touch on both mobile platforms, a
 * Switch prompt on Switch, and a button prompt on every other platform.
 */
using UnityEngine;

public class PressToStartButton : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private Animator cAnimator;

	#region Class Functions

	private void Awake () {

		if (App.instance.appConfig.platform == Platform.MobileStandalone 
			|| App.instance.appConfig.platform == Platform.MobileStore) {

			cAnimator.SetTrigger("showTouch");
		} else if(App.instance.appConfig.platform == Platform.NintendoSwitch) {

			cAnimator.SetTrigger("showSwitch");
		} else {	//assume default arcade button for anything else
			
			cAnimator.SetTrigger("showButton");
		}
	}
	#endregion
}
