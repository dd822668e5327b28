/*
 * At Start on Steam, replaces the button's navigation with the inspector-set one; other platforms
 * keep their current navigation.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverrideButtonNavigationByPlatform : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private Button cButton;

	[Header("Steam")]
	[Tooltip("Steam")]
	[SerializeField] private Navigation navigationSteam;
	
	private void Start() {

		Platform platform = App.instance.appConfig.platform;
		if (platform == Platform.Steam) {

			cButton.navigation = navigationSteam;
		}
	}
}
