/*
 * Singleton for the menu header; SetHeader swaps the I2 Localize term, which shows that term's
 * translation.
 */
using UnityEngine.UI;
using UnityEngine;

public class HeaderText : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private Text headerText;
	[SerializeField] private I2.Loc.Localize cLocalize;

	///////////////////
	// Static
	//////
	public static HeaderText instance;

	#region Class Functions

	private void Awake() {
	
		// Pages reach the header through this, so it must exist before any page is shown.
		instance = this;
	}

	///////////////////
	// Set
	//////
	public void SetHeader(string localisedToken) {

		cLocalize.SetTerm(localisedToken);
	}
	#endregion
}
