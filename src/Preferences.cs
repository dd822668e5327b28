/*
 * Loads, stores and applies the player's settings: volume, jukebox, auto-rotation on mobile, full
 * screen and TATE orientation on desktop, border art, and the quit key and joystick names. Each
 * setter writes its PlayerPrefs key, updates the cached field and then applies the effect, such as
 * AudioListener volume, window resolution or BorderArtworkManager state. InitialisePreferences
 * sets the static instance and must run before other code reads Preferences.instance, as
 * TATEModeManager does in Awake.
 */
using UnityEngine;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;

public class Preferences : MonoBehaviour 
{
    public static Preferences instance;

    private bool settingAutoRotation = true;
    private bool settingFullScreen = false;
    /// <summary>
    /// Volume is stored as a level: 0 mute, 1 half, anything higher full.
    /// </summary>
    private int settingVolume = 2; // Max
    private int settingJukebox = 1; // On

    [HideInInspector]
    public string settingQuitKey = "Escape";
    [HideInInspector]
    public string settingQuitJoystick = "JoystickButton7";
    private string defaultQuitKey = "Escape";
    private string defaultQuitJoystick = "JoystickButton7";

    private int screenSizeWidth = 1920;
    private int screenSizeHeight = 1080;

    /// <summary>
    /// Windowed size with TATE off, 405 wide by 720 high.
    /// </summary>
    private int resolutionWidthSmall = 405;
    private int resolutionHeightSmall = 720;

    /// <summary>
    /// Set each time the resolution is applied; this class never clears it.
    /// </summary>
    public static bool changedFullScreenSettingThisFrame;

    public void InitialisePreferences()
    {
        instance = this;

        GetMaxScreenSize();

        if (App.instance.appConfig.platform == Platform.MobileStandalone || App.instance.appConfig.platform == Platform.MobileStore)
        {
            // Only 1 and 0 are recognised; any other stored value leaves auto-rotation at its
            // default true.
            int value = PlayerPrefs.GetInt ("PrefAutoRotation", 1);

            if (value == 1)
            {
                settingAutoRotation = true;
            }
            else if (value == 0)
            {
                settingAutoRotation = false;
            }
            
            ApplyAutoRotationSetting ();
        }
        else
        {
            // Desktop starts from the window's real full-screen state, not a saved value.
            settingFullScreen = Screen.fullScreen;
            // TATE is only loaded on desktop; on mobile the field keeps its default.
            settingTATE = PlayerPrefs.GetInt ("PrefTATE", (int)TATEMode.Off);
        }

        settingVolume = PlayerPrefs.GetInt ("PrefVolume", 2);
        ApplyVolumeSetting ();

        // Only loaded here; ApplyJukeboxSetting runs from SetJukeboxSetting, not at start-up.
        settingJukebox = PlayerPrefs.GetInt ("PrefMusic", 1);

        // Key and joystick button are stored as names such as "Escape" and "JoystickButton7",
        // falling back to those defaults.
        settingQuitKey = PlayerPrefs.GetString ("PrefInputQuitKey", defaultQuitKey);
        settingQuitJoystick = PlayerPrefs.GetString ("PrefInputQuitJoystick", defaultQuitJoystick);

        settingBorderArt = PlayerPrefs.GetInt ("PrefBorderArt", (int)BorderArtMode.On);
    }

    private void GetMaxScreenSize()
    {
        // Mobile uses the current screen size; desktop takes the last entry of Screen.resolutions.
        if (App.instance.appConfig.platform == Platform.MobileStandalone || App.instance.appConfig.platform == Platform.MobileStore)
        {
            screenSizeWidth = Screen.width;
            screenSizeHeight = Screen.height;
        }
        else
        {
            // returns all resolutions capable of running as fullscreen on the current hardware. Should return all available resolutions under Windows.
            Resolution[] resolutions = Screen.resolutions;

            // Store the heightest resolution.
            screenSizeWidth = resolutions[resolutions.Length - 1].width;
            screenSizeHeight = resolutions[resolutions.Length - 1].height;
        }
	}

    /// <summary>
    /// Looks in plain PlayerPrefs or in ObscuredPrefs depending on isObscured, deletes only if the
    /// key exists and logs each deletion.
    /// </summary>
    public void DeleteKeyIfItExists(string keyName, bool isObscured)
    {
        if (isObscured == false)
        {
            if (PlayerPrefs.HasKey(keyName))
            {
                PlayerPrefs.DeleteKey(keyName);

                Debug.Log("Deleted PlayerPrefs key: " + keyName);
            }
        }
        else
        {
            if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(keyName))
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteKey(keyName);

                Debug.Log("Deleted ObscuredPrefs key: " + keyName);
            }
        }
    }

    /// <summary>
    /// Same routing by isObscured as DeleteKeyIfItExists; every write is logged with its new value.
    /// </summary>
    public void SetPlayerPrefString(string keyName, string newValue, bool isObscured)
    {
        if (isObscured == false)
        {
            PlayerPrefs.SetString(keyName, newValue);

            Debug.Log("Changed PlayerPref key \"" + keyName + "\" to " + newValue);
        }
        else
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(keyName, newValue);

            Debug.Log("Changed ObscuredPrefs key \"" + keyName + "\" to " + newValue);
        }
    }

    public void DeleteAllPreferences()
    {
        PlayerPrefs.DeleteAll();
    }

    public int GetVolumeSetting()
    {
        return settingVolume;
    }

    public int GetJukeboxSetting()
    {
        return settingJukebox;
    }

	public bool GetFullScreenSetting()
	{
        return settingFullScreen;
	}

    public bool GetAutoRotationSetting()
    {
        return settingAutoRotation;
    }

    /// <summary>
    /// Saves the level and applies it at once; for example 1 sets AudioListener.volume to 0.5.
    /// </summary>
    public void SetVolumeSetting(int value)
    {
        settingVolume = value;

        PlayerPrefs.SetInt ("PrefVolume", settingVolume);

        ApplyVolumeSetting ();
    }

    public void SetJukeboxSetting(int value)
    {
        settingJukebox = value;

        PlayerPrefs.SetInt ("PrefMusic", settingJukebox);

        ApplyJukeboxSetting ();
    }

    public void ToggleFullScreenSetting()
    {
        // Flips the screen's actual state rather than the cached field, so it stays correct after
        // an outside change.
        settingFullScreen = !Screen.fullScreen;

        ApplyFullScreenSetting ();
    }

    /// <summary>
    /// Re-syncs the field to the real window state, then reapplies the resolution for it.
    /// </summary>
    public void UpdateFullScreenSettingToMatchApplication()
    {
        settingFullScreen = Screen.fullScreen;

        ApplyFullScreenSetting ();
    }

    public void SetAutoRotationSetting(int value)
    {
        // Any positive value counts as on, but the raw value is stored, so 2 is on now yet not
        // recognised on the next load.
        settingAutoRotation = value > 0;

        PlayerPrefs.SetInt ("PrefAutoRotation", value);

        ApplyAutoRotationSetting ();
    }

    int settingTATE;
    public int GetTATESetting()
    {
       return settingTATE;
    }

    public void SetTATESetting(int value)
    {
        PlayerPrefs.SetInt("PrefTATE", value);

        settingTATE = value;

        // Only a windowed game is resized for the new orientation; in full screen the resolution
        // is kept.
        if (Screen.fullScreen == false)
        {
            UpdateResolutionForWindowedTATEMode();
        }
    }

    public void SetQuitKeySettingKey(string value)
    {
        settingQuitKey = value;

        SetPlayerPrefString ("PrefInputQuitKey", value, false);
    }

    public void SetQuitKeySettingJoystick(string value)
    {
        settingQuitJoystick = value;

        SetPlayerPrefString ("PrefInputQuitJoystick", value, false);
    }

    int settingBorderArt = (int)BorderArtMode.On;
    public void SetBorderArtSetting(int value)
    {
        PlayerPrefs.SetInt("PrefBorderArt", value);

        settingBorderArt = value;

        // Any stored value above 0 enables the art.
        bool enabled = GetBorderArtSetting();
        BorderArtworkManager.instance.SetBorderArtSetting(enabled);

        if (OuterBlackout.instance != null)
        {
            // OuterBlackout requires "white" border art as a starting point for its calcs, so if the border art setting is off,
            // OuterBlackout will have white borders (the consequence of which is no cut-off char in TATE mode), otherwise it will use our desired
            // black borders.
            OuterBlackout.instance.SetWhiteBorderActive(!enabled);
        }
    }

    public void ToggleBorderArtSetting()
    {
        // Only an exact Off switches it on; any other value switches it off.
        if(settingBorderArt == (int)BorderArtMode.Off)
        {
            SetBorderArtSetting((int)BorderArtMode.On);
        }
        else
        {
            SetBorderArtSetting((int)BorderArtMode.Off);
        }
    }

    public bool GetBorderArtSetting()
    {
        return (settingBorderArt > 0);
    }

    void ApplyVolumeSetting()
    {
        // Mute
        if (settingVolume == 0)
        {
            AudioListener.volume = 0f;
        }
            // Medium (50%)
        else if (settingVolume == 1)
        {
            AudioListener.volume = 0.5f;
        }
            // Max (100%)
        else
        {
            AudioListener.volume = 1.0f;
        }
    }

    void ApplyJukeboxSetting()
    {
        Jukebox.reference.SetJukebox (settingJukebox);
    }

    // Assumes the user toggled full screen with Alt+Enter
    void ApplyFullScreenSetting()
    {
        int width;
        int height;

        // Full Screen
        if (settingFullScreen == true)
        {
            // Re-reads the maximum size in case the screen changed since start-up.
            GetMaxScreenSize();
  
            width = screenSizeWidth;
            height = screenSizeHeight;
        }
        else
        {
            // Any TATE mode other than Off swaps width and height, giving a 720 by 405 window.
            if(settingTATE == (int)TATEMode.Off)
            {
                width = resolutionWidthSmall;
                height = resolutionHeightSmall;
            }
            else
            {
                width = resolutionHeightSmall; // switch around intentionally
                height = resolutionWidthSmall; // switch around intentionally
            }
        }
      
        changedFullScreenSettingThisFrame = true;

        Screen.SetResolution(width, height, settingFullScreen);

        // Full artwork shows only in full screen with TATE off; a window or TATE full screen
        // disables it.
        bool enabled = (settingTATE == (int)TATEMode.Off && settingFullScreen == true) ? true : false;
        BorderArtworkManager.instance.SetFullArtworkEnabled(enabled);
    }

    /// <summary>
    /// Reapplies the current full-screen or windowed resolution, which picks the TATE-aware size.
    /// </summary>
    public void UpdateResolutionForWindowedTATEMode()
    {
        ApplyFullScreenSetting();
    }

    void ApplyAutoRotationSetting()
    {
    }
}
