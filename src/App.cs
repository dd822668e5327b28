/*
 * Boots the game. Awake sets the static instance and initialises the sibling Preferences,
 * LocalHighScores, Stats and ColourManager components. It then migrates saved preferences and uses
 * appConfig.platform to choose the ad and bonus-content flags, a platform config, anti-cheat, the
 * default input mode, mobile sign-in, and either the border artwork or the arcade set-up. After
 * delayBeforeTitle seconds it loads the Title scene. On the mobile store, the sign-in and receipt
 * callbacks update the flags and status text and schedule the title load again. The static getters
 * and setters all go through instance, so this Awake must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;

public class App : MonoBehaviour
{
    //Public References
    public static App instance;

    /// <summary>
    /// Holds the platform, build version and special-event flag that most decisions here branch on.
    /// </summary>
    [Header("Configs")]
    public AppConfig appConfig;
    public ArcadeConfig arcadeConfig;

    //For referring to the selected platform script without first going to AppConfig every time
    [Header("Platform Configs")]
    [Tooltip("Initialised on start, depending on the current Platform in AppConfig.")]
    public PlatformConfig chosenPlatformConfig;
    /// <summary>
    /// Only these serialized configs can end up in chosenPlatformConfig, and GetPlatformConfig
    /// picks one of them by platform.
    /// </summary>
    [SerializeField] private PlatformConfig platformConfig_PC;
    [SerializeField] private PlatformConfig platformConfig_PC_Linux;
    [SerializeField] private PlatformConfig platformConfig_NintendoSwitch;
    [SerializeField] private PlatformConfig platformConfig_Android;

    [Header("Settings")]
    [SerializeField] private GameMode gameMode;
    /// <summary>
    /// Number of seconds WaitBeforeLoadingTitle waits before switching to the Title scene.
    /// </summary>
    [SerializeField] private float delayBeforeTitle = 1f;
    [SerializeField] private float delayBeforeTitleNX = 2f;
    [SerializeField] private ObscuredBool godMode = false;
    /// <summary>
    /// Set in Awake from the platform (true for Standalone, Steam and Arcade) and changed later
    /// through SetControllerUsage.
    /// </summary>
    public static bool usingController;
    public static bool usingAchievements;

    public bool showTitleScreenWipe;

    [Header("GIF Capture Mode")]
    public ObscuredBool gifCaptureMode = false;
    public ObscuredBool hideArtworkInGifCaptureMode = false;
    public ObscuredBool hideWeaponBarInGifCaptureMode = false;

    [Header("References")]
    [SerializeField] private ArcadeCreditsDisplay arcadeCreditsPrefab;
    [SerializeField] private Canvas gifCaptureCanvas;
    /// <summary>
    /// Both flags start from the platform switch in Awake, and on the mobile store
    /// ProductReceiptResult can overwrite them. Being private, other code reaches them only through
    /// the static Get and Set methods.
    /// </summary>
    private ObscuredBool ownsBonusContent = false;
    private ObscuredBool showAds = false;

    StartScreenStatusText initialisationText;
    [SerializeField] private AntiCheat antiCheatPrefab;

    public Sprite lockedIcon;

    //Delegates
    public delegate void LanguageChangedAction();
    /// <summary>
    /// Raised only through LanguageChanged.
    /// </summary>
    public static event LanguageChangedAction OnLanguageChanged;

    [Header("EDITOR DEBUG")]
    [SerializeField] public ObscuredBool testPooling = false;
    // Initialise Google Play Signed In for Mobile global
    public static bool signedIntoGooglePlayGames = false;

    private void Awake()
    {
        // Assigned before any other step, so App.instance is already valid for everything that
        // runs from here on, including the static accessors.
        instance = this;
        ForcePlatformCheck();
        // The scene must contain a StartScreenStatusText, because the sign-in, receipt and loading
        // steps call it without checking for null.
        initialisationText = (StartScreenStatusText)FindObjectOfType(typeof(StartScreenStatusText));

        //Pre-set values using persistent Preferences object
        Preferences prefs = GetComponent<Preferences>();
        // Preferences is initialised before CheckLastVersionUsed, which deletes old keys through
        // Preferences.instance.
        prefs.InitialisePreferences();
        GetComponent<LocalHighScores>().Initialise();
        GetComponent<Stats>().Initialise();
        GetComponent<ColourManager>().Initialise();

        CheckLastVersionUsed();

        //Enable or Destroy components according to the platform we're using
        switch (appConfig.platform)
        {
            // The mobile store starts with ads on and no bonus content, and ProductReceiptResult
            // can flip both once a receipt result arrives.
            case Platform.MobileStore:
                ownsBonusContent = false; //Don't even check now that the free game is separate
                showAds = true;
                SetComponentsForSteam(false);
                // Of the three calls, only the two true ones act: they add RequestAds and AdLogic,
                // then MobileStoreServices and AchievementTracker.
                SetComponentsForAds(true);
                SetComponentsForMobileStore(true);
                break;

            case Platform.Steam:
                ownsBonusContent = true;
                showAds = false;
                SetComponentsForAds(false);
                SetComponentsForMobileStore(false);
                SetComponentsForSteam(true);
                break;

            //Standalone, Editor, Arcade, NX, default - no ads on these platforms except mobile
            default:
                // Every other platform value, including Standalone, Arcade and NintendoSwitch,
                // gets the bonus content and no ads.
                ownsBonusContent = true;
                showAds = false;
                SetComponentsForSteam(false);
                SetComponentsForAds(false);
                SetComponentsForMobileStore(false);
                break;
        }

        //Set references to the appropriate Platform Config;
        chosenPlatformConfig = GetPlatformConfig();
        // Passing the config as the context object lets the console entry select it when clicked.
        Debug.Log("Platform config: " + chosenPlatformConfig.name, chosenPlatformConfig);

        //Set up SafeCast anti-cheat
        SetupAntiCheatComponents();

        //Mobile devices start off assuming touch controls, other platforms assume controller
        if (appConfig.platform == Platform.Standalone || 
            appConfig.platform == Platform.Steam || 
            appConfig.platform == Platform.Arcade)
        {
            // MobileStandalone, MobileStore, NintendoSwitch and any other platform start with
            // usingController false.
            usingController = true;
        }
        else
        {
            usingController = false;
        }
        
        //Turn on Google PGS signin for Mobile & listen for the results of signin and any receipts
        if (appConfig.platform == Platform.MobileStore)
        {
            // Auto sign-in is on unless the stored value has been set below 1, and a missing key
            // counts as 1. Both branches reach CheckPurchaseReceipts: the skip branch calls it
            // directly, and SocialSignedIn calls it once a sign-in result arrives.
            if (PlayerPrefs.GetInt("SocialAutoSignIn", 1) >= 1)
            {
                initialisationText.ShowSigningIn();
                MobileStoreServices.instance.SignIn();
            }
            else
            {
                initialisationText.ShowSkipSignIn();
                CheckPurchaseReceipts();
            }
        }

        //Set up artwork
        BorderArtworkManager borderArt = (BorderArtworkManager)FindObjectOfType(typeof(BorderArtworkManager));

        // Arcade runs a fixed 1080x1920 full-screen portrait window. It needs a
        // BorderArtworkManager in the scene, because that object is destroyed here without a null
        // check. It also adds the credit components and hides the cursor.
        if (appConfig.platform == Platform.Arcade)
        {
            //Turn on full screen resolution for arcade mode
            Screen.SetResolution(1080, 1920, true);
            Destroy(borderArt.gameObject);
            gameObject.AddComponent(typeof(ArcadeCredits));
            Instantiate(arcadeCreditsPrefab, Vector3.zero, Quaternion.identity);
            Cursor.visible = false;
        }
        else if (borderArt != null)
        {
            // Other platforms keep the border artwork only if one exists, and let it set itself up
            // for the platform.
            borderArt.InitialiseBorderArtwork(appConfig.platform);
        }        

        //Initialise GIF Capture components if turned on
        if (gifCaptureMode) { Instantiate(gifCaptureCanvas, Vector3.zero, Quaternion.identity); }

        //Initialise usage logging if turned on
        if (appConfig.logPlayerStatsToFile) { gameObject.AddComponent(typeof(LogEventDataToFile)); }
        
        //Wait a short while, then proceed to the title screen
        StartCoroutine(WaitBeforeLoadingTitle());
    }

    /*
        Components to Enable/Add/Destroy according to the platform
    */
    void SetComponentsForSteam(bool keep)
    {
    }

    /// <summary>
    /// With keep false nothing is added or removed. RequestAds is added before AdLogic, whose
    /// StartManually sets AdLogic.instance and draws the first ad thresholds straight away.
    /// </summary>
    void SetComponentsForAds(bool keep)
    {
        if (keep)
        {
            gameObject.AddComponent(typeof(RequestAds));
            (gameObject.AddComponent(typeof(AdLogic)) as AdLogic).StartManually();
        }
    }

    void SetComponentsForMobileStore(bool keep)
    {
        if (keep)
        {
            (gameObject.AddComponent(typeof(MobileStoreServices)) as MobileStoreServices).StartManually();
            (gameObject.AddComponent(typeof(AchievementTracker)) as AchievementTracker).StartManually(appConfig.platform);
            usingAchievements = true;
        }
    }

    //Spawn the relevant Platform Config
    private PlatformConfig GetPlatformConfig()
    {
        // Both mobile variants share the Android config, while Steam, Arcade and any unlisted
        // platform fall back to the PC config.
        switch (appConfig.platform)
        {
            case Platform.Standalone:
                return platformConfig_PC;

            case Platform.MobileStandalone:
                return platformConfig_Android;

            case Platform.MobileStore:
                return platformConfig_Android;
                
            case Platform.NintendoSwitch:
                return platformConfig_NintendoSwitch;

            default:
                return platformConfig_PC;
        }
    }

    //Initialise anti-cheat components. NX doesn't have its own component for safecast, instead the platform config is used to save - see NXPlatformConfig
    private void SetupAntiCheatComponents()
    {
        // On the Switch no anti-cheat prefab is spawned, and every other platform gets one
        // instance at the origin.
        if (appConfig.platform == Platform.NintendoSwitch)
        {
            //Don't inititate AntiCheatManager
            //Logic for loading/saving should be handled in PlatformConfig component
        }
        else
        {
            Instantiate(antiCheatPrefab, Vector3.zero, Quaternion.identity);
        }
    }

    public void SetControllerUsage(bool controllerUsed)
    {
        usingController = controllerUsed;
    }

    //Convenience method to call save from other scripts where the namespace isn't included
    public static void SavePlayerPrefs()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs preference migrations once for each newer build. Example: a stored 1.0 with build 1.2
    /// gives 1.0 &lt; 1.1, so the old keys are deleted and 1.2 is stored; the next launch finds 1.2
    /// &gt;= 1.2 and returns at once. A first launch reads the default 0 and so also runs the
    /// pre-1.1 deletions.
    /// </summary>
    private void CheckLastVersionUsed()
    {
        ObscuredFloat lastSavedVersionUsed = ObscuredPrefs.GetFloat("LastSavedVersionNumber", 0f);
        
        if (lastSavedVersionUsed >= appConfig.buildVersion)
        {
            return;
        }
        else
        {
            //Check if any prefs need be reset
            if (lastSavedVersionUsed < 1.1f)
            {
                //Remove preferences that only specify Default Keys, as we're now saving custom keys once they've been changed
                Preferences.instance.DeleteKeyIfItExists("PrefInputQuitKey", false);
                Preferences.instance.DeleteKeyIfItExists("PrefInputQuitJoystick", false);

                //Deleted Unsected score stored after player death on version 1.1, previously stored Kills & Sector instead of final score value
                Preferences.instance.DeleteKeyIfItExists("UnreportedScoreKills", true);
                Preferences.instance.DeleteKeyIfItExists("UnreportedScoreSector", true);
            }

            //Update the stored prefs value
            ObscuredPrefs.SetFloat("LastSavedVersionNumber", appConfig.buildVersion);
            // Flushed to disk now rather than waiting for a later save.
            SavePlayerPrefs();
        }
    }

    /// <summary>
    /// Only logs an error when the configured platform is a mobile or Switch one, and start-up
    /// carries on regardless.
    /// </summary>
    private void ForcePlatformCheck()
    {
        Platform platformSelected = appConfig.platform;

        if (platformSelected == Platform.MobileStandalone ||
            platformSelected == Platform.MobileStore ||
            platformSelected == Platform.NintendoSwitch)
        {
            Debug.LogError("Platform '" + platformSelected + "' is not supported on this OS: " + Application.platform);

        }
    }

    /// <summary>
    /// The scene is loaded by name, so Title must be in the build's scene list.
    /// </summary>
    IEnumerator WaitBeforeLoadingTitle()
    {
        yield return new WaitForSeconds(delayBeforeTitle);
        initialisationText.ShowLoading();
        SceneManager.LoadScene("Title");
    }
    /////////////////
    //EVENT CALLBACKS
    /////////////////

    public void SocialSignedIn(bool success)
    {
        // Whatever the result, the receipt check runs next; a success also sets the static
        // signedIntoGooglePlayGames flag.
        if (success)
        {
            signedIntoGooglePlayGames = true;
            initialisationText.ShowSignInSuccess();
        }
        else
        {
            initialisationText.ShowSignInFail();
        }
        CheckPurchaseReceipts();
    }

    private void CheckPurchaseReceipts()
    {
       
    }
    
    /// <summary>
    /// An owned receipt turns bonus content on and ads off, and a missing one does the reverse.
    /// Either way, the status text is updated and WaitBeforeLoadingTitle is started.
    /// </summary>
    public void ProductReceiptResult(bool owned)
    {
        if (owned)
        {
            // Called with false, this adds nothing; it is the showAds flag below that turns ads
            // off.
            SetComponentsForAds(false);
            ownsBonusContent = true;
            showAds = false;
            initialisationText.ShowReceiptConfirmed();
        }
        else
        {
            ownsBonusContent = false;
            showAds = true;
            initialisationText.ShowNoReceipt();
        }

        StartCoroutine(WaitBeforeLoadingTitle());
    }

    /// <summary>
    /// A timeout leaves ownsBonusContent and showAds as Awake set them, and still proceeds to the
    /// title.
    /// </summary>
    public void ProductReceiptTimedOut()
    {
        initialisationText.ShowReceiptTimeout();
        StartCoroutine(WaitBeforeLoadingTitle());
    }

    public void LanguageChanged()
    {
        // The event is null when nothing has subscribed, so invoking it unchecked would throw.
        if (OnLanguageChanged != null)
        {
            OnLanguageChanged();
        }
    }
    
    /////////////////
    //STATIC METHODS
    /////////////////

    public static bool GetOwnsBonusContent()
    {
        // Every static accessor goes through instance, so each one throws if App's Awake has not
        // run yet.
        return instance.ownsBonusContent;
    }

    public static void SetOwnsBonusContent(bool owned)
    {
        instance.ownsBonusContent = owned;
    }

    public static bool GetShowAds()
    {
        return instance.showAds;
    }

    public static void SetShowAds(bool show)
    {
        instance.showAds = show;
    }

    public static GameMode GetGameMode()
    {
        return instance.gameMode;
    }

    public static bool GetGodMode()
    {
        return instance.godMode;
    }

    //Properties from the AppConfig script
    public static bool IsSpecialEventBuild()
    {
        return instance.appConfig.specialEventBuild;
    }

    public static bool IsArcadeBuild()
    {
        return instance.appConfig.platform == Platform.Arcade;
    }

    private void OnApplicationQuit()
    {
    }
}
