/*
 * Page that shows one button per colour in the current palette. On show it refreshes the buttons
 * and subscribes to ColourManager.OnColoursChanged, and on hide it unsubscribes, so a palette
 * change while the page is open re-syncs the buttons and restores a lost controller selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuPage_ColourPicker : MenuPage {

	///////////////////
	// Serializable
	//////

	//Colour Picker Settings
	[Header("Colour Picker settings")]
	[SerializeField] private ButtonOutput_SpriteColour[] colourButtons;

	#region Class Functions
	///////////////////
	// Toggle
	//////

	//SHOW
	public override void ShowPage() {

		//Show colours.
		RefreshColourPickerButtons();

		//track colour change
		ColourManager.OnColoursChanged += OnColoursChanged;

		// Base runs last, so the initial selection is picked after the buttons' active states
		// match the palette.
		base.ShowPage();
	}

	//HIDE
	public override void HidePage() {

		//stop tracking colour changes.
		ColourManager.OnColoursChanged -= OnColoursChanged;

		// Without this removal a hidden page would keep refreshing its buttons on every palette
		// change.
		base.HidePage();
	}

	/// <summary>
	/// When the colours are changed and the player is controlling this page,
	/// the Event System will lose element links and stop updating.
	/// Compare the current selection with the state of these buttons, and refresh if needed.
	/// </summary>
	private void OnColoursChanged() {

		//Show colours.
		RefreshColourPickerButtons();

		//if link is broken, set selection to first node.
		if (EventSystem.current.currentSelectedGameObject == null || !EventSystem.current.currentSelectedGameObject.activeInHierarchy) {
			// Nothing may be selected, or the refresh may have hidden the selected button, for example
			// when the new palette has fewer colours; focus then returns to the initial button.
			SetMenuSelectionToInitialSelection();
		}
	}

	/// <summary>
	/// Refresh the button outputs and colours.
	/// </summary>
	private void RefreshColourPickerButtons() {

		Debug.Log("Refreshing buttons...");

		//get config line references
		ColourPaletteConfig colourPaletteConfig = ColourManager.GetCurrentColourPaletteConfig();

		// colourIndex is zero-based: with a 3-colour palette indices 0 to 2 are shown, while index
		// 3 gives 3 + 1 > 3 and is hidden.
		for (int i = 0; i < colourButtons.Length; i++) {

			//check if it fits the colours
			if (colourButtons[i].colourIndex + 1 > colourPaletteConfig.colourList.Length) {

				//unable to support this colour, disable button
				colourButtons[i].gameObject.SetActive(false);
			} else {

				//enough options to support this button, initialise
				colourButtons[i].InitialiseButton();
				colourButtons[i].gameObject.SetActive(true);	//needs to be set true if it was disabled through colour mapping.
			}
		}
	}
	#endregion
}
