/*
 * Holds the arcade cabinet's tunable values as a Unity asset: how many normal and consolation
 * credits one coin grants, the starting consolation threshold, and the KeyCode bound to each coin
 * or staff action.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ArcadeConfig", menuName = "SwitchNShoot/Arcade Config", order = 1)]
public class ArcadeConfig : ScriptableObject 
{
    /// <summary>
    /// With these defaults one coin adds 1 credit and 5 consolation credits.
    /// </summary>
    public int creditsPerPayment = 1;
    public int consolationCreditsPerPayment = 5;
    public int consolationCreditThreshold_Default = 10;

    // Toggling Freeplay on/off
    public KeyCode hotkey_ToggleFreeplay_Keyboard = KeyCode.F; 

    // Insert a Coin
    public KeyCode hotkey_InsertCoin_Joystick = KeyCode.JoystickButton1;
    public KeyCode hotkey_InsertCoin_Joystick2 = KeyCode.JoystickButton2;
    public KeyCode hotkey_InsertCoin_Keyboard = KeyCode.C;

    // Adjust Consolation Thresh
    public KeyCode hotkey_IncreaseConsolationCreditThreshold = KeyCode.RightBracket;
    public KeyCode hotkey_DecreaseConsolationCreditThreshold = KeyCode.LeftBracket;

    // Reset Credits
    public KeyCode hotkey_ResetCredits = KeyCode.R;

    // Mute Attract mode
    public KeyCode hotkey_ToggleMuteAttractMode_Keyboard = KeyCode.M;
}
