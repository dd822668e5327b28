/*
 * When pressed, tells MenuPageManager to change to the configured page.
 */
using UnityEngine;

public class ButtonOutput_ChangeMenuPage : ButtonOutput {

	[Header("Button Extension Settings")]
	[SerializeField] private MenuPage nextPage;
	
	public override void OnButtonPressed () {
	
		MenuPageManager.instance.ChangePage ( nextPage );
		
	}	
	
}
