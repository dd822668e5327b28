/*
 * An asset of dialogue lines with editor helpers that rewrite every line in place: masking tokens,
 * lowercasing text, numbering localisation tokens and setting the localise flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RandomDialogueLines", menuName = "SwitchNShoot/Random Dialogue Lines")]
public class RandomDialogueLines : ScriptableObject {
	
	public DialogueLine[] dialogueLines;
	public string tokenBase = "DL_GAMEPLAY_";
	
	public void ReplaceNameTokenWithHashes () {
	
		string targetToken = "#NAME#";
		// Six characters, the same length as #NAME#.
		string outputToken = "######";
		string targetToken2nd = "#s";
		string outputToken2nd = "$$$";
	
		for ( int i=0; i<dialogueLines.Length; i++ ) {
		
			if ( dialogueLines[i].dialogueText.Contains(targetToken) ) {
				dialogueLines[i].dialogueText = dialogueLines[i].dialogueText.Replace (targetToken, outputToken);
			}
			
			if ( dialogueLines[i].dialogueText.Contains(targetToken2nd) ) {
				dialogueLines[i].dialogueText = dialogueLines[i].dialogueText.Replace (targetToken2nd, outputToken2nd);
			}
			
		}
		
	}

	public void ConvertToLowerCase () {
	
		for ( int i=0; i<dialogueLines.Length; i++ ) {
			
			string original = dialogueLines[i].dialogueText;
			// Keeps the first character as typed; the text must be at least one character long or
			// Substring throws.
			string arrow = original.Substring(0, 1);
			string lowerCase = original.Substring (1).ToLower ();
			string newDialogue = arrow + lowerCase;
			// For example, Hello There becomes "Hello there." with the quote marks included.
			newDialogue = "\"" + newDialogue + ".\"";
			dialogueLines[i].dialogueText = newDialogue;
		}
		
	}
	
	public void SetLocalisationTokens () {
	
		for ( int i=0; i<dialogueLines.Length; i++ ) {
			// With the default base, the lines get DL_GAMEPLAY_0, DL_GAMEPLAY_1 and so on.
			string newToken = tokenBase + i.ToString ();
			dialogueLines[i].localisedToken = newToken;
		}
		
	}
	
	public void SetAllLocaliseBool ( bool shouldLocalise ) {
	
		for ( int i=0; i<dialogueLines.Length; i++ ) {
			dialogueLines[i].localise = shouldLocalise;
		}
		
	}
	
}
