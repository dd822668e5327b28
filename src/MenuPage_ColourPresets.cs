/*
 * Page that on show enables one preset button for each preset in the current palette, initialising
 * it with the palette name, and hides buttons beyond the preset count.
 */
using UnityEngine;

public class MenuPage_ColourPresets : MenuPage {

	///////////////////
	// Serializable
	//////

	//Colour Picker Settings
	[Header("Colour Preset settings")]
	[SerializeField] private ButtonOutput_ChangeColourPreset[] presetButtons;

	#region Class Functions
	///////////////////
	// Toggle
	//////

	//SHOW
	public override void ShowPage() {

		//get config line references
		ColourPaletteConfig colourPaletteConfig = ColourManager.GetCurrentColourPaletteConfig();

		// presetIndex is zero-based, so index 2 needs at least 3 presets to stay visible.
		for (int i = 0; i < presetButtons.Length; i++) {

			//check if it fits the colours
			if (presetButtons[i].presetIndex + 1 > colourPaletteConfig.presets.Length) {

				//unable to support this colour, disable button
				presetButtons[i].gameObject.SetActive(false);
			} else {

				//enough options to support this button, initialise
				presetButtons[i].InitialiseButton(colourPaletteConfig.paletteName);
				presetButtons[i].gameObject.SetActive(true);	//needs to be set true if it was disabled through colour mapping.
			}
		}

		// Base runs after the buttons are settled, so the initial selection sees their final
		// state.
		base.ShowPage();
	}
	#endregion
}
