/*
 * Singleton that toggles the white border objects; at Start they show only when the border-art
 * preference is off, and SetWhiteBorderActive can change them later.
 */
using UnityEngine;

public class OuterBlackout : MonoBehaviour {

	#region Variables
	///////////////////
	// Serializable
	//////
	[SerializeField] private GameObject[] whiteBorders;

	///////////////////
	// Static
	//////
	public static OuterBlackout instance;
	#endregion

	#region Class Functions
	private void Awake() {
		instance = this; }    //static

	private void Start() {

		//only set the special white border if we're not using art for the border
		SetWhiteBorderActive(!Preferences.instance.GetBorderArtSetting());
	}
	/// <summary>
	/// Every listed border gets the same state.
	/// </summary>
	public void SetWhiteBorderActive(bool active) {

		//toggle all white borders
		for (int i = 0; i < whiteBorders.Length; i++) {

			whiteBorders[i].SetActive(active);
		}
	}
	#endregion
}
