/*
 * Asset wrapping a single DialogueLine value, referenced for example by ButtonConfig's highlight
 * dialogue.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DL_", menuName = "SwitchNShoot/Dialogue Line Config")]
public class DialogueLineConfig : ScriptableObject
{
    public DialogueLine dialogueLine;
}
