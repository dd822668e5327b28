using UnityEngine;

[CreateAssetMenu(fileName = "PlatformConfig", menuName = "SwitchNShoot/PlatformConfig")]
public class PlatformConfig : ScriptableObject {
	#pragma warning disable 0219 // "Variable declared but never used".
    
    [Tooltip("If TRUE, when the game is put into TATE Mode, the horizontal and vertical axes will be swapped.")]
	public bool invertDirectionsInTATEMode = false;
    
    [Header("Controls")]
    [Tooltip("Corresponds to the button/axis name in the Unity InputManager.")]
	public string shootButton = "Shoot";
	[Tooltip("Corresponds to the button/axis name in the Unity InputManager.")]
	public string horizontalAxis = "Horizontal";
	[Tooltip("Corresponds to the button/axis name in the Unity InputManager.")]
	public string verticalAxis = "Vertical";
	[Tooltip("Corresponds to the button/axis name in the Unity InputManager.")]
	public string submitButton = "Submit";
	[Tooltip("Corresponds to the button/axis name in the Unity InputManager.")]
	public string cancelButton = "Cancel";
	[Tooltip("Not used.")]
	public KeyCode nextColourPalette = KeyCode.F8;
	[Tooltip("Not used.")]
	public KeyCode previousColourPalette = KeyCode.F7;
    /// <summary>
    /// These defaults apply only to new assets; saved assets keep their own serialized values.
    /// </summary>
    public KeyCode nextColourPreset = KeyCode.F6;
    public KeyCode previousColourPreset = KeyCode.F5;
    public KeyCode toggleTATE = KeyCode.F10;
    public KeyCode toggleBorderArt = KeyCode.F11;

    #pragma warning restore 0219
}
