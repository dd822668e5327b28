/*
 * Owns the portrait flag and broadcasts its changes: the toggle key cycles the saved TATE setting
 * through Preferences, maps it to a bool and raises OnModeChanged for listeners. Arcade builds
 * remove the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TATEModeManager : MonoBehaviour
{
    public static TATEModeManager instance;

    /// <summary>
    /// Static, so IsPortraitMode and the camera shake helper still answer after the component is
    /// destroyed; false until Awake loads the setting.
    /// </summary>
    private static bool portraitMode = false;

    public delegate void ModeChangedAction(bool portrait);

    public static event ModeChangedAction OnModeChanged;

    private void Awake()
    {
        if(App.IsArcadeBuild() == true)
        {
            Destroy(this);
            return;
        }
        instance = this;
        // Reads Preferences.instance, so Preferences must be initialised before this Awake.
        ApplyBoolSettingBasedOnIntValue( Preferences.instance.GetTATESetting() );
    }

    private void Update()
    {
        if (App.IsArcadeBuild() == true)
        {
            Debug.LogError("TATE Mode Manager is active in Arcade build.");
            Destroy(this);
            return;
        }
        if (Input.GetKeyDown(App.instance.chosenPlatformConfig.toggleTATE))
        {
            // Play sound
            if (AudioPlayer.instance != null)
            {
                AudioPlayer.PlaySoundEffectNormal(AudioPlayer.instance.menuSelect, 0f);
            }

            ChangeMode();
        }
    }

    private static void ApplyBoolSettingBasedOnIntValue(int setting)
    {
        // Every value other than Off counts as portrait.
        if(setting == (int)TATEMode.Off)
        {
            portraitMode = false;
        }
        else
        {
            portraitMode = true;
        }
    }

    public static void ChangeMode()
    {
        if (App.IsArcadeBuild() == true)
        {
            Debug.LogError("Attempted to change TATE Mode in Arcade build.");
            return;
        }
        int setting = Preferences.instance.GetTATESetting();
        // Steps to the next mode; stepping past RightSideUp wraps back to Off.
        setting++;
        
        if(setting > (int)TATEMode.RightSideUp)
        {
            setting = (int)TATEMode.Off;
        }
        
        // The flag changes before saving and broadcasting, so listeners reading IsPortraitMode or
        // GetTATESetting see the new mode.
        ApplyBoolSettingBasedOnIntValue(setting);
        
        Preferences.instance.SetTATESetting(setting);

        BroadcastChange();
    }

    private static void BroadcastChange()
    {
        // Null when nothing is subscribed.
        if(OnModeChanged != null)
        {
            OnModeChanged(portraitMode);
        }
    }

    public static bool IsPortraitMode()
    {
        return portraitMode;
    }

    // In portrait mode the horizontal and vertical shake amounts are swapped
    public static Vector3 GetCameraShakeSettingsForCurrentMode(Vector3 settingsIfLandscape)
    {
        if(portraitMode == false)
        {
            return settingsIfLandscape;
        }
        // Swaps x and y: (0.2, 0.5, 1) becomes (0.5, 0.2, 1).
        return new Vector3(settingsIfLandscape.y, settingsIfLandscape.x, settingsIfLandscape.z);
    }
}
