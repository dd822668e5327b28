/*
 * Pressing this button logs an error and does nothing else; productID is held in an obscured
 * string.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ButtonOutput_InAppPurchase : ButtonOutput {

	[Header("Button Extension Settings")]
	[SerializeField] private ObscuredString productID;
	
	public override void OnButtonPressed () {
		
		Debug.LogError ("Purchaser script not found on App! Was it correctly instantiated?");
		
	}
}
