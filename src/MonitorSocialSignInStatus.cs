/*
 * Polls App.signedIntoGooglePlayGames every frame and swaps the image sprite only when the value
 * differs from what the icon shows.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This monitors the static bool signedIntoGooglePlayGames, and updates the attached image sprite accordingly.
/// It is initialised in Awake and compared on subsequent execution.
/// </summary>
public class MonitorSocialSignInStatus : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private Sprite spriteSignedIn;
	[SerializeField] private Sprite spriteSignedOut;
	[SerializeField] private Image cImage;

	///////////////////
	// Private
	//////
	private bool iconShowsSignedIn;		// set when icon is updated

	#region Class Functions
	private void Awake() {

		// The flag starts false, so the signed-out sprite is drawn first and Update corrects it on
		// the first frame if signed in.
		UpdateIcon();
	}
	
	// Update is called once per frame
	private void Update() {
		
		//update if the state has changed
		if(iconShowsSignedIn != App.signedIntoGooglePlayGames) {
			// The cache is updated before redrawing, so each state change swaps the sprite once.
			iconShowsSignedIn = App.signedIntoGooglePlayGames;

			UpdateIcon();
		}
	}

	///////////////////
	// Update
	//////
	private void UpdateIcon() {

		if(iconShowsSignedIn) {
			cImage.sprite = spriteSignedIn;
		} else {
			cImage.sprite = spriteSignedOut;
		}
	}
	#endregion
}
