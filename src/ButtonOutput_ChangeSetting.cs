/*
 * A button that cycles one setting through numbered states and shows the stateSprites entry for
 * the current state. Awake reads the saved value from Preferences. Each press advances the state,
 * wraps it to zero and writes it back.
 */
using UnityEngine;

public class ButtonOutput_ChangeSetting : ButtonOutput {
	
	/// <summary>
	/// SELECT_ONE means no setting was chosen, and Awake removes the component in that case.
	/// </summary>
	private enum Setting { SELECT_ONE, Volume, Jukebox, FullScreen, AutoRotation, TATE, BorderArt, PaletteShortcuts }
	
	[Header("Button Extension Settings")]
	[SerializeField] private Setting setting;
	[SerializeField] private string[] stateNames;
	[SerializeField] private Sprite[] stateSprites;
	/// <summary>
	/// Index into stateNames and stateSprites; stateSprites needs an entry for every state.
	/// </summary>
	private int currentState = 0;
	
	private ButtonObject cButton;
	
	void Awake () {
	
		if ( setting == Setting.SELECT_ONE ) {
			Destroy ( this );
			return;
		}
		
		cButton = GetComponent<ButtonObject>();
		
		// TATE and PaletteShortcuts have no saved value read here, so they start at state 0.
		switch ( setting ) {
			
			case Setting.Volume: 
				currentState = Preferences.instance.GetVolumeSetting(); 
				break;
				
			case Setting.Jukebox: 
				currentState = Preferences.instance.GetJukeboxSetting(); 
				break;
				
			case Setting.FullScreen: 
				if ( Preferences.instance.GetFullScreenSetting() ) {
					currentState = 1;
				} else {
					currentState = 0;
				}
				break;
				
			case Setting.AutoRotation: 
				if ( Preferences.instance.GetAutoRotationSetting() ) {
					currentState = 1;
				} else {
					currentState = 0;
				}
				break;
				
			case Setting.BorderArt: 
				if ( Preferences.instance.GetBorderArtSetting() ) {
					currentState = 1;
				} else {
					currentState = 0;
				}
				break;
				
		}
		
		UpdateSprite();
		
	}
	
	public override void OnButtonPressed () {
		
		currentState++;
		// For example, with three stateNames the state goes 0, 1, 2, then back to 0.
		if ( currentState == stateNames.Length ) {
			currentState = 0;
		}
		UpdateSprite();
	
		// PaletteShortcuts has no case here, so pressing it only changes the icon.
		switch ( setting ) {
			
			case Setting.Volume: 
				Preferences.instance.SetVolumeSetting ( currentState ); 
				break;
				
			case Setting.Jukebox: 
				Preferences.instance.SetJukeboxSetting ( currentState ); 
				break;
				
			case Setting.FullScreen: 
				// Full screen calls the toggle and does not pass currentState.
				Preferences.instance.ToggleFullScreenSetting ();
				break;
				
			case Setting.AutoRotation: 
				Preferences.instance.SetAutoRotationSetting ( currentState );
				break;
				
			case Setting.TATE: 
				TATEModeManager.ChangeMode();
				break;
				
			case Setting.BorderArt: 
				Preferences.instance.SetBorderArtSetting ( currentState );
				break;
			
		}
	}	
	
	void UpdateSprite () {
		cButton.ChangeIcon ( stateSprites[currentState] );
	}
	
}
