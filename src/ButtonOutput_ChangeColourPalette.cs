/*
 * A button that switches to one colour palette. Start checks whether the palette is unlocked. If
 * it is not, Start shows the locked icon and a placeholder label and disables the Button, and
 * presses are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOutput_ChangeColourPalette : ButtonOutput {

	[Header("Button Extension Settings")]
	[Range(0, 7)]
	[Tooltip("Corresponds to 'colourPalettes' list in ColourManager.")]
	[SerializeField] private int paletteIndex;
	private bool locked = false;
	
	void Start () {
		
		ButtonObject cButton = GetComponent<ButtonObject>();
		Text cLabel = cButton.localizedLabel.GetComponent<Text>();
		
		if ( !ColourManager.PaletteIsUnlocked ( paletteIndex ) ) {
		
			locked = true;
			
			cButton.icon.sprite = App.instance.lockedIcon;
			string _sector = I2.Loc.LocalizationManager.GetTranslation ( "GAMEPLAY_Sector", true, 0, true, false, null, null, true );
			// For paletteIndex 3, this gives "??? - ", then the translated sector word, then " 3".
			cLabel.text = "??? - " + _sector + " " + paletteIndex;
			
			GetComponent<Button>().interactable = false;
			return;
			
		}
		
		cLabel.text = ColourManager.GetColourPaletteConfig ( paletteIndex ).paletteName;
		
	}
	
	public override void OnButtonPressed () {
	
		if ( locked ) {
			return;
		}
		
		ColourManager.instance.ChangeColourPalette ( paletteIndex, false );
				
	}	
	
}
