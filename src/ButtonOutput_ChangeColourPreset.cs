/*
 * A button that selects one preset of the current colour palette, with its label set by
 * InitialiseButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOutput_ChangeColourPreset : ButtonOutput {

	[Header("Button Extension Settings")]
	[Range(0, 7)]
	[Tooltip("Corresponds to 'presets' list in ColourPaletteConfig.")]
	public int presetIndex;
	
	private ButtonObject buttonObject;
	private Text buttonLabel;
	
	void Awake () {
		GetAttachedComponents();
	}
	
	void GetAttachedComponents () {

		// Components are fetched only once, so InitialiseButton works whether or not Awake has
		// already run.
		if ( buttonObject != null ) {
			return;
		}
		
		buttonObject = GetComponent<ButtonObject>();
		buttonLabel = buttonObject.localizedLabel.GetComponent<Text>();
		
	}
	
	public void InitialiseButton ( string paletteName ) {
		
		GetAttachedComponents();
	
		// The label is one-based: presetIndex 0 with the name Blue reads "Blue 1".
		buttonLabel.text = paletteName + " " + (presetIndex+1);
		
	}
	
	public override void OnButtonPressed () {
		ColourManager.instance.ChangeColourPreset ( presetIndex, false );
	}	
	
}
