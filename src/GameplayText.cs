/*
 * Shows short animated text popups during play for a collected or missed powerup, hyperdrive, a
 * shield and a shield hit. Awake registers the singleton, hides every popup and sets the canvas
 * half-width from the app config, so it must run before any trigger is called. Each positioned
 * trigger converts the player's world X to a clamped canvas X through GetPopupXPosition, moves its
 * popup there, then activates and plays its Animation. Hyperdrive is not repositioned and first
 * hides the powerup popup.
 */
using UnityEngine;

public class GameplayText : MonoBehaviour {

	#region Variables
	///////////////////
	// Serializable
	//////

	//POWERUP
	[SerializeField]	private Animation powerupTextAnim;
	[SerializeField] 	private RectTransform powerupTextRect;

	//POWERUP MISSED
	[Space]
	[SerializeField]	private Animation missTextAnim;
	[SerializeField] 	private RectTransform missTextRect;

	//HYPERDRIVE
	[Space]
	[SerializeField]	private Animation hyperdriveTextAnim;

	//SHIELD
	[Space]
	[SerializeField]	private Animation shieldTextAnim;
	[SerializeField] 	private RectTransform shieldTextRect;

	//SHIELD HIT
	[Space]
	[SerializeField]	private Animation shieldHitTextAnim;
	[SerializeField] 	private RectTransform shieldHitTextRect;

	///////////////////
	// Private
	//////
	private float worldSpaceWidth = 4f;	//width of 8 equals maximum range of Rb
	/// <summary>
	/// Only a starting value; Awake replaces it with half the configured portrait window width.
	/// </summary>
	private float canvasWidth = 208f;	//this needs to be calculated in the Awake

	//max X position of the popups so they do not run off the screen.
	[SerializeField] private float maxCanvasWidth = 162;

	///////////////////
	// Static
	//////
	public static GameplayText instance; 	// this script will also be a singleton.

	#endregion

	#region Class Functions

	//Singleton
	private void Awake() {

		// A plain assignment, so the last GameplayText to wake is the one other code reaches.
		instance = this;

		// All popups start hidden, and each trigger re-activates its own before playing.
		powerupTextAnim.gameObject.SetActive (false);
		missTextAnim.gameObject.SetActive (false);
		hyperdriveTextAnim.gameObject.SetActive (false);
		shieldTextAnim.gameObject.SetActive(false);
		shieldHitTextAnim.gameObject.SetActive(false);

		// Halved because GetPopupXPosition lerps from -canvasWidth to +canvasWidth around the
		// centre.
		canvasWidth = App.instance.appConfig.portraitWindowWidth * 0.5f;
	}

	///////////////////
	// Powerup
	//////
	public void GotPowerup(float xPosition) {

		// Only X changes and Y keeps its layout value. With canvasWidth 208, xPosition 2 gives
		// InverseLerp(-4, 4, 2) = 0.75, then Lerp(-208, 208, 0.75) = 104, inside ±162; xPosition 4
		// gives 208, which is clamped to 162.
		powerupTextRect.anchoredPosition = new Vector2( GetPopupXPosition(xPosition), powerupTextRect.anchoredPosition.y );

		// Activated before Play so the animation runs on a live object.
		powerupTextAnim.gameObject.SetActive(true);
		powerupTextAnim.Play();
	}

	///////////////////
	// Powerup Missed
	//////
	public void MissedPowerup(float xPosition) {

		missTextRect.anchoredPosition = new Vector2( GetPopupXPosition(xPosition), missTextRect.anchoredPosition.y );

		missTextAnim.gameObject.SetActive(true);
		missTextAnim.Play();
	}

	///////////////////
	// Hyperdrive
	//////
	public void TriggeredHyperdrive() {

		// The powerup popup is switched off so the two messages don't show together.
		powerupTextAnim.gameObject.SetActive(false);
		hyperdriveTextAnim.gameObject.SetActive(true);
		hyperdriveTextAnim.Play();
	}

	///////////////////
	// Shield
	//////
	public void GotShield(float xPosition) {

		shieldTextRect.anchoredPosition = new Vector2( GetPopupXPosition(xPosition), shieldTextRect.anchoredPosition.y );

		shieldTextAnim.gameObject.SetActive(true);
		shieldTextAnim.Play();
	}

	///////////////////
	// Shield Hit
	//////
	public void ShieldHit(float xPosition) {

		shieldHitTextRect.anchoredPosition = new Vector2( GetPopupXPosition(xPosition), shieldHitTextRect.anchoredPosition.y );

		shieldHitTextAnim.gameObject.SetActive(true);
		shieldHitTextAnim.Play();
	}

	///////////////////
	// XPos Translation
	//////
	private float GetPopupXPosition(float xPosition) {

		//get percentage based on player pos. keep with appropriate bounds.
		float percentagePosition = Mathf.InverseLerp(-worldSpaceWidth, worldSpaceWidth, xPosition);

		// convert to canvas space with a clamp
		return Mathf.Clamp( Mathf.Lerp(-canvasWidth, canvasWidth, percentagePosition), -maxCanvasWidth, maxCanvasWidth );
	}
	#endregion
}
