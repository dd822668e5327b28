/*
 * Asset describing one UI button: dialogue shown on highlight, an icon, a label localisation ID,
 * and two flags that lock the button.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ButtonConfig", menuName = "SwitchNShoot/Button Config (UI)")]
public class ButtonConfig : ScriptableObject
{
    public DialogueLineConfig dialogueOnHighlight = null;
    public Sprite icon = null;
    public string labelLocalisationID = null;
    public bool lockIfBonusNotOwned = false;
    public bool lockIfArcadeCreditsEmpty = false;
}
