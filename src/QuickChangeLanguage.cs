/*
 * Cycles I2 Localization through languages. The index starts at 0, so the first call selects
 * languages[1], and the index then wraps back to the start.
 */
using UnityEngine;

public class QuickChangeLanguage : MonoBehaviour {
	
	public string[] languages;
	private int currentLanguage = 0;
	
	public void NextLanguage () {
		currentLanguage++;
		if ( currentLanguage >= languages.Length ) {
			currentLanguage = 0;
		}
		I2.Loc.LocalizationManager.CurrentLanguage = languages[currentLanguage];
		Debug.Log ("LANGUAGE = " + languages[currentLanguage]);
	}
	
}
