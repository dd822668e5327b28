/*
 * Forwards Unity UI events to the ButtonObject on the same GameObject. Entering or selecting shows
 * the background and starts the highlight, and leaving or deselecting hides it and ends the
 * highlight. Presses hide the background until pointer up shows it again, and moving between
 * buttons plays a sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonObject_EventReceiver : EventTrigger {
	
	/// <summary>
	/// Fetched in Awake; every handler assumes a ButtonObject sits on the same GameObject.
	/// </summary>
	private ButtonObject buttonObject;
	
	public bool showDebugLogs = false;
	
	void Awake () {
		buttonObject = GetComponent<ButtonObject>();
	}
	
	public override void OnDeselect (BaseEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnDeselect called.");
		}
		buttonObject.enableBackground = false;
		buttonObject.ButtonHighlightExit ();
		
	}
	
	public override void OnMove (AxisEventData data){
		
		if ( showDebugLogs ) {
			Debug.Log ("OnMove called.");
		}
		
		// Special event builds move between buttons silently.
		if ( App.instance.appConfig.specialEventBuild ) {
			return;
		}
		
		AudioPlayer.PlaySoundEffectNormal( AudioPlayer.instance.menuMove, 0f );
		
	}
	
	public override void OnPointerClick (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerClick called.");
		}
		
		// A mouse press runs down, up, then click, so the background ends up hidden until the
		// pointer enters again.
		buttonObject.enableBackground = false;
		
	}
	
	public override void OnPointerDown (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerDown called.");
		}
		buttonObject.enableBackground = false;
		
	}
	
	public override void OnPointerEnter (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerEnter called.");
		}
		buttonObject.enableBackground = true;
		buttonObject.ButtonHighlightEnter ();
		
	}
	
	public override void OnPointerExit (PointerEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnPointerExit called.");
		}
		buttonObject.enableBackground = false;
		buttonObject.ButtonHighlightExit ();
	
	}
	
	public override void OnPointerUp (PointerEventData data){

		if ( showDebugLogs ) {
			Debug.Log ("OnPointerUp called.");
		}
		buttonObject.enableBackground = true;
		
	}
	
	public override void OnSelect (BaseEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnSelect called.");
		}
		// Keyboard or gamepad selection takes the same highlight path as pointer enter.
		buttonObject.enableBackground = true;
		
		buttonObject.ButtonHighlightEnter ();
		
	}
	
	public override void OnSubmit (BaseEventData data){
	
		if ( showDebugLogs ) {
			Debug.Log ("OnSubmit called.");
		}
		buttonObject.enableBackground = false;
		
	}
	
}
