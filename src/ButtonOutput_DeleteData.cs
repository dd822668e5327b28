/*
 * Wipes all saved data or only the colours. Input is turned off first. A full wipe deletes all
 * preferences, destroys the BorderArtworkManager, ScreenWipe and App objects, and loads
 * levelToLoad. A colour reset turns input back on afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonOutput_DeleteData : ButtonOutput {

	private enum DeleteType { DeleteAllData, ResetColoursOnly }

	[Header("Button Extension Settings")]
	[SerializeField] private DeleteType deleteMethod;
	[SerializeField] private string levelToLoad;
	[SerializeField] private Text label;
	[SerializeField] private string[] confirmationStrings;
	[SerializeField] private string[] confirmationTokens;
	
	void Awake () {
		
	}
	
	public override void OnButtonPressed () {
	
		InputManager.SetInputAllowed ( false );
		
		if ( deleteMethod == DeleteType.DeleteAllData ) {
			
			Preferences.instance.DeleteAllPreferences ();
			ResetGame();
			LoadLevel();
			
		} else if ( deleteMethod == DeleteType.ResetColoursOnly ) {
			
			Debug.Log ("RESETTING COLOURS...");
			ColourManager.instance.ResetAllColours();
			InputManager.SetInputAllowed ( true );
			
		}
		
	}
	
	void ResetGame () {
		// Each of these instances must exist here, since its gameObject is read directly.
		Destroy ( BorderArtworkManager.instance.gameObject );
		Destroy ( ScreenWipe.instance.gameObject );
		Destroy ( App.instance.gameObject );
	}
	
	void LoadLevel () {
		SceneManager.LoadScene ( levelToLoad );
	}
	
}
