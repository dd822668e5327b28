/*
 * Start-screen status line; each Show method sets a fixed I2 term, so the text follows the current
 * language. Start replaces the serialized reference with the Localize component on this
 * GameObject, so calls made before Start use the serialized one.
 */
using UnityEngine;

public class StartScreenStatusText : MonoBehaviour {

	///////////////////
	// Serializable
	//////
	[SerializeField] private I2.Loc.Localize cLocalize;

	/// <summary>
	/// The value from GetComponent overwrites whatever was assigned in the inspector.
	/// </summary>
	private void Start () {
		//this text is on the canvas, in the same object as SetLanugage
		cLocalize = GetComponent<I2.Loc.Localize>();
	}
	public void ShowInitialising () {

		cLocalize.SetTerm("SYS_Initialising");
	}
	public void ShowLoading () {

		cLocalize.SetTerm("SYS_Loading");
	}
	public void ShowSigningIn () {

		cLocalize.SetTerm("ACC_SigningIn");
	}
	public void ShowSkipSignIn () {

		cLocalize.SetTerm("ACC_SkipSignIn");
	}
	public void ShowSignInSuccess () {

		cLocalize.SetTerm("ACC_SignInSuccess");
	}
	public void ShowSignInFail () {

		cLocalize.SetTerm("ACC_SignInFail");
	}
	public void ShowCheckReceipts () {

		cLocalize.SetTerm("IAP_CheckReceipts");
	}
	public void ShowReceiptConfirmed () {

		cLocalize.SetTerm("IAP_ReceiptConfirmed");
	}
	public void ShowNoReceipt () {

		cLocalize.SetTerm("IAP_NoReceipt");
	}
	public void ShowReceiptTimeout () {

		cLocalize.SetTerm("IAP_ReceiptTimeout");
	}
}
