/*
 * Main-menu icon for plus content. OnEnable picks one of four animator states by bonus ownership
 * and icon size, and re-enables the image. ChangeToRateIcon, called from an animation, swaps the
 * sprite and the button output, starts the flash and stops the animator.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the icon for plus content on the main menu.
/// </summary>
public class PlusMenuIcon : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private DialogueLineConfig dialogueConfigWhenLocked;
	[SerializeField] private DialogueLineConfig dialogueConfigWhenUnlocked;
	[SerializeField] private bool useSmallIcon = false;

	[SerializeField] private Sprite rateIconSprite;	// replace config onPress icon when rated

	[Header("Components")]
	[SerializeField] private Animator cAnimator;
	/// <summary>
	/// Re-enabled in OnEnable each time the icon appears.
	/// </summary>
	[SerializeField] private Image cImage;	//for clearing image as "rated" icon cant return
	[SerializeField] private ButtonObject cButton;
	[SerializeField] private ButtonOutput buttonOutputOnRateIcon;
	[SerializeField] private FlashComponent cFlash;
	
	private void OnEnable () {
		string animation = "";

		//are we unlocked? then start the star animation. otherwise, PADLOCK!11!
		if (App.GetOwnsBonusContent()) {
			// For example, owned content with the small icon plays "Unlocked_Small", and unowned
			// content with the large icon plays "Locked".
			if (useSmallIcon) {
				animation = "Unlocked_Small";
			} else {
				animation = "Unlocked";
			}
		} else {
			if (useSmallIcon) {
				animation = "Locked_Small";
			} else {
				animation = "Locked";
			}
		}

		//trigger the animation according to what item the user has.
		cAnimator.Play(animation, -1);	//use -1 to precisely frame count, not animation duration.

		//enable image as it might have been cleared by rate logic
		cImage.enabled = true;
	}

	///////////////////
	// Rating
	//////

	/// <summary>
	/// Changes icon to review icon. Called by Rating_Trigger animation.
	/// </summary>
	public void ChangeToRateIcon() {

		cImage.sprite = rateIconSprite;
		cButton.ChangeOutput( buttonOutputOnRateIcon );
		// The animator is disabled next so its curves no longer write to the image over the rate
		// sprite.
		cFlash.enabled = true;

		//kill reference to animator to prevent lockup fromm seeting image = null;
		cAnimator.enabled = false;
	}
}
