/*
 * Menu button that takes its icon and localized label from a ButtonConfig in Awake, shows or hides
 * its background in LateUpdate from enableBackground, and plays the select sound when clicked.
 * Highlight enter shows the config's dialogue line once, and the highlighted flag ignores repeated
 * enter calls until exit resets it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Button is always on the same GameObject as this component.
/// </summary>
[RequireComponent(typeof(Button))]
public class NewButton : MonoBehaviour {
	
	[Header("Outputs")]
	[SerializeField] private bool autoFindOutputIfEmpty = true;

	/// <summary>
	/// Must be assigned before Awake, which reads its icon and label term.
	/// </summary>
	[SerializeField] private ButtonConfig config;		// displays this information

	///////////////////
	// Serializable
	//////

	//Components
	[SerializeField] private Image icon;				// displays sprite icon
	/// <summary>
	/// Other code sets enableBackground, and this object follows it at the end of the frame.
	/// </summary>
	[SerializeField] private GameObject background;		// ticked on and off to display
	[SerializeField] private I2.Loc.Localize localizedLabel;		// displays text label

	///////////////////
	// Outputs
	//////
	[SerializeField] private ButtonOutput[] outputs;		// chosen by bool from MenuManager	
	[SerializeField] private ButtonOutput[] outputsIfLocked;    // instead of being read only, these can be called.

	//highlight
	[HideInInspector] public bool enableBackground = false;

	//Render
	private bool highlighted = false;

	#region Class Functions

	///////////////////
	// Init
	//////
	private void Awake() {

		//Set
		icon.sprite = config.icon;
		localizedLabel.SetTerm(config.labelLocalisationID);
	}

	///////////////////
	// Render
	//////

	private void LateUpdate() {
	
		// Only written when it differs, so an unchanged flag costs nothing each frame.
		if(enableBackground != background.activeSelf) {

			background.SetActive(enableBackground);
		}
	}

	///////////////////
	// Triggers
	//////
	public void ButtonClicked() {

		Debug.Log(gameObject.name + " triggered!");

		AudioPlayer.PlaySoundEffectNormal(AudioPlayer.instance.menuSelect);
	}

	/// <summary>
	/// Triggered single frame by OnPointerEnter & WidgetHighlightManager for controllers.
	/// Note: Enter and Exit are not overlapping, since when one switches to the other, the previous is exited.
	/// If we were implementing handled input across the board (by someone else). This would need updating.
	/// </summary>
	public void ButtonHighlightEnter() {

		// Both pointer and controller paths can call enter; only the first call after an exit
		// shows the dialogue.
		if (highlighted)
			return;

		highlighted = true;
		DialogueManager.instance.DisplayDialogueAsClass(config.dialogueOnHighlight.dialogueLine, false);
	}

	public void ButtonHighlightExit() {

		if (!highlighted)
			return;
		
		// Exit only re-arms the flag; the dialogue is not cleared here.
		highlighted = false;
	}
	#endregion
}
