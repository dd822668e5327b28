/*
 * Switches the I2 Localization language when the code exists, hiding any dialogue and telling App;
 * an unknown code only logs an error.
 */
using UnityEngine;

public class ButtonOutput_ChangeLanguage : ButtonOutput {

	[Header("Button Extension Settings")]
	[Tooltip("Enter language code as it appears in I2 Loc plugin.")]
	[SerializeField] private string newLanguage;
	
	public override void OnButtonPressed () {
	
		bool hasLang = I2.Loc.LocalizationManager.HasLanguage( newLanguage, true, true, true );
		if ( hasLang ) {
			I2.Loc.LocalizationManager.CurrentLanguage = newLanguage;
			DialogueManager.instance.HideDialogue();
			App.instance.LanguageChanged();
		} else {
			Debug.LogError ( "Language not supported: " + newLanguage );
		}
		
	}	
	
}
