/*
 * A menu button. The event receiver sets enableBackground and calls the highlight methods, and
 * LateUpdate mirrors that flag onto the background object. A click plays a sound, then runs every
 * ButtonOutput in outputs, or in outputsIfLocked when bonus content is required but not owned. If
 * outputs is empty, Awake can fill it from components on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(ButtonObject_EventReceiver))]
public class ButtonObject : MonoBehaviour {
	
	[HideInInspector] public bool enableBackground = false;
	private bool highlighted = false;
	
	[Header("Buttons Settings")]
	[SerializeField] private DialogueLineConfig dialogueConfigOnHighlight;
	[SerializeField] private bool lockedIfBonusNotOwned = false;
	[SerializeField] private bool playBackSound;
	
	[Header("Components")]
	public Image icon;
	[SerializeField] private Image background;
	public I2.Loc.Localize localizedLabel;

	[Header("Outputs")]
	[SerializeField] private bool autoFindOutputIfEmpty = true;
	[SerializeField] private ButtonOutput [] outputs;
	[SerializeField] private ButtonOutput [] outputsIfLocked;
	
	private Color colourBackground;
	private Color colourShip;

	/// <summary>
	/// Because the flag is applied once per frame here, several events in one frame settle to the
	/// last value set.
	/// </summary>
	void LateUpdate () {
		
		if ( enableBackground != background.gameObject.activeSelf ) {
			background.gameObject.SetActive ( enableBackground );
		}
		
	}
	
	public void ButtonClicked () {
		Debug.Log ( gameObject.name + " triggered!" );
		ActivateButton ();
	}
	
	public void ButtonHighlightEnter () {
	
		// Select and pointer enter can both fire for one button, so the guard shows the highlight
		// dialogue only once until exit.
		if ( highlighted ) {
			return;
		}
		
		highlighted = true;
		
		if ( dialogueConfigOnHighlight != null && !string.IsNullOrEmpty ( dialogueConfigOnHighlight.dialogueLine.localisedToken ) ) {
			DialogueManager.instance.DisplayDialogueAsClass ( dialogueConfigOnHighlight.dialogueLine, false );
		}
		
	}
	
	public void ButtonHighlightExit () {
	
		if ( !highlighted ) {
			return;
		}
		
		highlighted = false;
		
	}
	
	void Awake () {
		
		// An empty array is filled from this GameObject's ButtonOutput components, subclasses
		// included.
		if ( outputs.Length == 0 && autoFindOutputIfEmpty ) {
			FindOutputComponents();
		}
		
	}
	
	public void ActivateButton () {
		
		AudioClip clipToPlay = null;
		if ( !playBackSound ) {
			clipToPlay = AudioPlayer.instance.menuSelect;
		} else {
			clipToPlay = AudioPlayer.instance.menuBack;
		}
		AudioPlayer.PlaySoundEffectNormal ( clipToPlay, 0f );
		
		// Locked buttons still play the click sound before running the locked outputs.
		if ( lockedIfBonusNotOwned && !App.GetOwnsBonusContent() ) {
			DoLockedOutputs ();
			return;
		}
		
		DoNormalOutputs ();
		
	}
	
	void DoNormalOutputs () {
	
		for ( int i=0; i<outputs.Length; i++ ) {
			outputs[i].OnButtonPressed();
		}
	
	}
	
	void DoLockedOutputs () {
	
		for ( int i=0; i<outputsIfLocked.Length; i++ ) {
			outputsIfLocked[i].OnButtonPressed();
		}
	
	}
	
	public void ChangeOutput ( ButtonOutput newOutput ) {
		// Replaces only the first output, so the array needs at least one entry.
		outputs[0] = newOutput;
	}
	
	public void ChangeIcon ( Sprite newIcon ) {
		icon.sprite = newIcon;
	}
	
	public void FindOutputComponents () {
		
		outputs = null;
		outputs = GetComponents<ButtonOutput>();
		
	}
	
}
