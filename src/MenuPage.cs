/*
 * Base class for one menu screen, moved between pages by MenuPageManager. ShowPage activates the
 * page, sets the shared header, forces the listed objects on and, except on arcade, moves
 * controller focus to the page's initial button; HidePage deactivates it and forces its listed
 * objects off. Subclasses override ShowPage and HidePage and call the base after their own setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPage: MonoBehaviour {

	#region Variables
	///////////////////
	// Localisation
	//////
	public string headerToken;

	///////////////////
	// Serializable
	//////

	//Common
	[SerializeField] private Button firstHighlightedButton;

	//Arcade
	[Header("Arcade")]
	[SerializeField] private bool differDependingOnCredits = false;
	[SerializeField] private Button firstHighlightedButtonWithCredits;
	[SerializeField] private Button firstHighlightedButtonWithoutCredits;

	//Toggle Objects
	[Header("Toggle Objects")]
	[SerializeField] private GameObject[] forceInactiveOnHide;
	[SerializeField] private GameObject[] forceActiveOnShow;
	#endregion

	#region Class Functions

	///////////////////
	// Selection
	//////
	public Button GetInitialSelection() {

		// Outside arcade, or when the flag is off, the credit-specific buttons are ignored.
		if (App.instance.appConfig.platform != Platform.Arcade || !differDependingOnCredits) {
			return firstHighlightedButton;
		}

		// For example, 1 credit picks the with-credits button and 0 picks the without-credits
		// button.
		if (ArcadeCredits.instance.GetCredits() > 0) {

			return firstHighlightedButtonWithCredits;
		} else {

			return firstHighlightedButtonWithoutCredits;
		}
	}

	///////////////////
	// Toggle
	//////
	public virtual void ShowPage() {

		gameObject.SetActive(true);	//show page

		//Show header.
		if (!string.IsNullOrEmpty(headerToken)) {	//don't set as empty
			// An empty token leaves the previous page's header in place.
			HeaderText.instance.SetHeader(headerToken);
		}
		
		//handle objects to show on show
		if (forceActiveOnShow != null) {
			
			for (int i = 0; i < forceActiveOnShow.Length; i++) {
				forceActiveOnShow[i].SetActive(true);
			}
		}

		//non arcade, set controller to button.
		if (App.instance.appConfig.platform != Platform.Arcade) {
			// On arcade the EventSystem selection is left as it is when the page opens.
			SetMenuSelectionToInitialSelection();
		}
	}

	public virtual void HidePage() {

		// The page is deactivated first; the listed objects may sit outside it, so they are
		// switched off one by one.
		gameObject.SetActive(false);

		//handle objects to hide on hide
		if (forceInactiveOnHide != null) {
			
			for (int i = 0; i < forceInactiveOnHide.Length; i++) {
				forceInactiveOnHide[i].SetActive(false);
			}
		}
	}

	///////////////////
	// Menu Selection
	//////
	protected virtual void SetMenuSelectionToInitialSelection() {

		// The chosen button must be assigned; its GameObject goes to the manager, which clears and
		// then sets the EventSystem selection.
		MenuPageManager.instance.ChangeSelection(GetInitialSelection().gameObject);
	}

	#endregion
}
