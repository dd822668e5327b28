/*
 * Shows or hides the border artwork around the game view. InitialiseBorderArtwork must be called
 * before instance is set: it applies the saved border setting, keeps or removes the special-event
 * objects, and picks full or simple artwork from the screen shape. Update lets a platform key
 * toggle the saved setting while the game runs.
 */
using UnityEngine;

public class BorderArtworkManager : MonoBehaviour {
	
	public static BorderArtworkManager instance;

	private bool borderArtSetting = true;
	private bool rotationAllowed = false;
	
	private DeviceOrientation cachedOrientation;
	
	/// <summary>
	/// Starts false, so the first SetFullArtworkEnabled(true) call always swaps in the full
	/// artwork.
	/// </summary>
	private bool currentStateIsFullLandscape = false;
	
	[SerializeField] private GameObject artworkFull;
	[SerializeField] private GameObject artworkSimple;
	
	[SerializeField] private GameObject artworkParent;
	
	[SerializeField] private bool showSpecialEventObjectsInEventBuild = false;
	[SerializeField] private GameObject[] specialEventObjects;
	
	public void InitialiseBorderArtwork ( Platform platform ) {
	
		// In GIF capture mode with hidden artwork, the whole object is destroyed and instance is
		// never assigned.
		if ( App.instance.gifCaptureMode && App.instance.hideArtworkInGifCaptureMode ) {
			Destroy ( this.gameObject );
			return;
		}
		
		instance = this;
		
		if ( platform == Platform.MobileStandalone || platform == Platform.MobileStore ) {
			rotationAllowed = Preferences.instance.GetAutoRotationSetting();
		}
		
		SetBorderArtSetting ( Preferences.instance.GetBorderArtSetting() );
		
		SetSpecialEventBorderInfo ();
		
		// For example, 1920 by 1080 is landscape and selects the full artwork, while 1080 by 1920
		// does not.
		if ( Screen.width > Screen.height ) {
			SetFullArtworkEnabled ( true );
		} else {
			SetFullArtworkEnabled ( false );
		}
		
		cachedOrientation = Input.deviceOrientation;
		
	}
	
	void SetSpecialEventBorderInfo () {
	
		// The objects are destroyed unless this is a special event build and the flag allows them;
		// in that case they are switched on.
		if ( App.IsSpecialEventBuild() == false || showSpecialEventObjectsInEventBuild == false ) {
		
			for ( int i=0; i<specialEventObjects.Length; i++ ) {
				Destroy ( specialEventObjects[i] );
			}
		
		} else {
		
			for ( int i=0; i<specialEventObjects.Length; i++ ) {
				specialEventObjects[i].SetActive (true);
			}
		
		}
	
	}
	
	void Update () {
	
		if ( Input.GetKeyDown ( App.instance.chosenPlatformConfig.toggleBorderArt ) ) {
			
			if ( AudioPlayer.instance != null ) { AudioPlayer.PlaySoundEffectNormal ( AudioPlayer.instance.menuSelect, 0f ); }
			Preferences.instance.ToggleBorderArtSetting();
		
		}
	
	}
	
	public void SetFullArtworkEnabled ( bool newState ) {
	
		// The cached flag makes repeated calls with the same state do nothing.
		if ( newState == true && !currentStateIsFullLandscape ) {
			currentStateIsFullLandscape = true;
			artworkSimple.SetActive (false);
			artworkFull.SetActive (true);
		} else if ( newState == false && currentStateIsFullLandscape == true ) {
			currentStateIsFullLandscape = false;
			artworkFull.SetActive (false);
		}
		
	}
	
	public void SetBorderArtSetting ( bool _value ) {
		
		borderArtSetting = _value;
		artworkParent.SetActive ( borderArtSetting );
		
	}
	
	public void SetAutoRotationSetting ( bool value ) {
		rotationAllowed = value;
	}
	
}
