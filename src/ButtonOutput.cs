/*
 * Base for button actions; ButtonObject calls OnButtonPressed, which does nothing here.
 */
using UnityEngine;

public class ButtonOutput : MonoBehaviour {
	
	public virtual void OnButtonPressed () {
		
	}
	
}
