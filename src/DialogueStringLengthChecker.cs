/*
 * Steps through dialogue lines so they can be checked: one list of single lines and one list of
 * line sets. Each line shown prints its token to printCurrent and the log, and is sent to
 * DialogueManager when it is localised. Both indices wrap to the start and log when they do.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueStringLengthChecker : MonoBehaviour {
	
	public Text printCurrent;
	private DialogueLine currentLine;
	public DialogueLineConfig[] buttonLines;
	private int currentButtonLine = 0;
	public RandomDialogueLines[] randomLines;
	private int currentRandomLine = 0;
	private int currentRandomSubLine = 0;
	
	void Start () {
		// Start needs at least one button line.
		currentLine = buttonLines[currentButtonLine].dialogueLine;
		DisplayLine (currentLine);
	}
	
	public void ShowNextButtonLine () {
		currentButtonLine++;
		if ( currentButtonLine >= buttonLines.Length ) { 
			currentButtonLine = 0; 
			Debug.Log ("<b>Reached the end.</b>");
		}
		currentLine = buttonLines[currentButtonLine].dialogueLine;
		DisplayLine (currentLine);
	}
	
	public void ShowNextRandomLine () {
		currentRandomSubLine++;
		if ( currentRandomSubLine >= randomLines[currentRandomLine].dialogueLines.Length ) {
			currentRandomSubLine = 0;
			currentRandomLine++;
			if ( currentRandomLine >= randomLines.Length ) {
				currentRandomLine = 0;
				Debug.Log ("<b>Reached the end.</b>");
			}
		}
		
		currentLine = randomLines[currentRandomLine].dialogueLines[currentRandomSubLine];
		DisplayLine (currentLine);
	}
	
	void DisplayLine ( DialogueLine line ) {
		string locToken = line.localisedToken;
		PrintCurrentLocToken ( locToken );
		if ( !currentLine.localise ) {
			Debug.Log ("Not localised.");
			return;
		}
		DialogueManager.instance.DisplayDialogueAsClass ( line, false );
	}
	
	void PrintCurrentLocToken ( string current ) {
		Debug.Log (current);
		printCurrent.text = current;
	}
	
}
