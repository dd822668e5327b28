/*
 * Scans every KeyCode value on each call to find a key pressed or released this frame. It returns
 * that key, or KeyCode.None when nothing matched or the first match is filtered out. Awake caches
 * the enum values, the four arrow keys, the quit key and quit joystick button parsed from
 * Preferences, and whether the platform is Arcade, so ValidKey must not run before Awake.
 */
using System;
using UnityEngine;

public class CheckKeyPressForInvalid : MonoBehaviour
{
    private int[] values;
    private KeyCode[] invalidKeycodes = new KeyCode[4];
    private KeyCode escapeButton;
    private KeyCode escapeJoystick;
    private bool arcadeMode;

    private void Awake()
    {
        // Cached once, since Enum.GetValues builds a new array on each call; the loop walks this
        // array in enum order.
        values = (int[])Enum.GetValues(typeof(KeyCode));
        invalidKeycodes[0] = KeyCode.UpArrow;
        invalidKeycodes[1] = KeyCode.DownArrow;
        invalidKeycodes[2] = KeyCode.LeftArrow;
        invalidKeycodes[3] = KeyCode.RightArrow;

        // Enum.Parse throws if the stored preference text is not a KeyCode name.
        escapeButton = (KeyCode)Enum.Parse(typeof(KeyCode), Preferences.instance.settingQuitKey);
        escapeJoystick = (KeyCode)Enum.Parse(typeof(KeyCode), Preferences.instance.settingQuitJoystick);

        if (App.instance.appConfig.platform == Platform.Arcade)
        {
            arcadeMode = true;
        }
    }

    // Check Key, Joystick etc, but can filter as appropriate
    public KeyCode ValidKey(bool checkKeyDown, bool countEscapeKeysAsInvalid, bool countLeftMouseButtonsAsInvalid, bool countDirectionsAsInvalid)
    {
        KeyCode key_returned = KeyCode.None;

        for (int i = 0; i < values.Length; i++)
        {
            if ((checkKeyDown == true && Input.GetKeyDown((KeyCode)values[i]))
                || (checkKeyDown == false && Input.GetKeyUp((KeyCode)values[i])))
            {
                // Only the first pressed key in enum order is considered. If that key is filtered,
                // the method returns None at once instead of checking later keys, so holding an
                // arrow key together with a key of higher value can yield None.
                if (countDirectionsAsInvalid == true)
                {
                    for (int j = 0; j < invalidKeycodes.Length; j++)
                    {
                        if (values[i] == (int)invalidKeycodes[j])
                        {
                            return KeyCode.None;
                        }
                    }
                }
                if (countEscapeKeysAsInvalid == true)
                {
                    if (values[i] == (int)escapeButton || values[i] == (int)escapeJoystick)
                    {
                        return KeyCode.None;
                    }
                }
                if (countLeftMouseButtonsAsInvalid == true)
                {
                    // This matches by name, so any KeyCode whose name contains Mouse0 counts as
                    // the left mouse button.
                    if (((KeyCode)values[i]).ToString().Contains("Mouse0") == true)
                    {                        
                        return KeyCode.None;
                    }
                }
                // On arcade builds, joystick button 0 is rejected whatever the flags say.
                if (arcadeMode == true && values[i] == (int)KeyCode.JoystickButton0)
                {
                    return KeyCode.None;
                }

                key_returned = (KeyCode)values[i];
                return key_returned;
            }
        }

        return key_returned;
    }
}
