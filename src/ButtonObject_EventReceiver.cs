using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonObject_EventReceiver : EventTrigger {
	
	private ButtonObject newButton;
	
	public bool showDebugLogs = false;
	
	void Awake () {
		newButton = GetComponent<ButtonObject>();
	}
	
	public override void OnDeselect (BaseEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnDeselect called.");
		}
		newButton.enableBackground = false;
		newButton.ButtonHighlightExit ();
		
	}
	
	public override void OnMove (AxisEventData data){
		
		if ( showDebugLogs ) {
			Debug.Log ("OnMove called.");
		}
		
		if ( App.instance.appConfig.specialEventBuild ) {
			return;
		}
		
		AudioPlayer.PlaySoundEffectNormal( AudioPlayer.instance.menuMove, 0f );
		
	}
	
	public override void OnPointerClick (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerClick called.");
		}
		
		newButton.enableBackground = false;
		
	}
	
	public override void OnPointerDown (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerDown called.");
		}
		newButton.enableBackground = false;
		
	}
	
	public override void OnPointerEnter (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerEnter called.");
		}
		newButton.enableBackground = true;
		newButton.ButtonHighlightEnter ();
		
	}
	
	public override void OnPointerExit (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerExit called.");
		}
		newButton.enableBackground = false;
		newButton.ButtonHighlightExit ();
	
	}
	
	public override void OnPointerUp (PointerEventData data){

		if ( showDebugLogs ) {
			Debug.Log ("OnPointerUp called.");
		}
		newButton.enableBackground = true;
		
	}
	
	public override void OnSelect (BaseEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnSelect called.");
		}
		newButton.enableBackground = true;
		
		newButton.ButtonHighlightEnter ();
		
	}
	
	public override void OnSubmit (BaseEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnSubmit called.");
		}
		newButton.enableBackground = false;
		
	}
	
}
