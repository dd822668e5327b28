/*
 * Keeps the arcade credit count that game code spends and queries. Coin keys add paid credits plus
 * a separate in-memory pool of consolation credits, and staff keys toggle free play, adjust the
 * consolation threshold or zero the credits. Credits, free play and threshold are saved in
 * ObscuredPrefs; the consolation pool is not saved and is restored equal to the saved credits.
 * Every credit change saves first and then refreshes ArcadeCreditsDisplay and ArcadeIcon when they
 * exist.
 */
using UnityEngine;

public class ArcadeCredits : MonoBehaviour
{
    private int credits;

    private int consolationCredits;
    private int consolationCreditThreshold;

    private bool freePlayModeEnabled;

    public static ArcadeCredits instance;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredString creditsPlayerPrefKey = "ArcadeCredits";
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredString freeplayPlayerPrefKey = "ArcadeFreePlay";
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredString consolationCreditsThresholdKey = "ArcadeConsolationCreditsThreshold";

    private void Awake()
    {
        // Set before the platform check, so the static instance exists even on non-arcade
        // platforms, where nothing is loaded.
        instance = this;

        if (App.instance.appConfig.platform != Platform.Arcade)
        {
            Debug.LogError("ArcadeCredits script started but platform is not Arcade.");
            return;
        }

        // Special events can force FreePlay mode
        if(App.IsSpecialEventBuild() == true)
        {
            // Toggling from the false default turns free play on and also saves it, so the stored
            // flag is ignored in these builds.
            ToggleFreePlay();
        }
        else
        {
            RetrieveFreePlay();
        }

        RetrieveSavedCredits();
        RetrieveConsolationCreditThreshold();
    }

    private void RetrieveSavedCredits()
    {
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(creditsPlayerPrefKey) == true)
        {
            credits = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(creditsPlayerPrefKey);
            // The consolation pool starts equal to the saved credit count; with no saved key both
            // stay 0.
            consolationCredits = credits;
        }
    }

    private void RetrieveConsolationCreditThreshold()
    {
        // With no saved threshold the asset's default is used, 10 unless changed in the asset.
        consolationCreditThreshold = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(consolationCreditsThresholdKey, App.instance.arcadeConfig.consolationCreditThreshold_Default);
    }

    private void RetrieveFreePlay()
    {
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(freeplayPlayerPrefKey) == true)
        {
            freePlayModeEnabled = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(freeplayPlayerPrefKey);
        }
    }

    private void SaveCredits()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(creditsPlayerPrefKey, credits);
        App.SavePlayerPrefs();
    }

    private void Update()
    {
        // An else-if chain, so at most one action runs per frame; the free play key wins if
        // several are pressed together.
        if (Input.GetKeyDown(App.instance.arcadeConfig.hotkey_ToggleFreeplay_Keyboard))
        {
            ToggleFreePlay();
        }
        else if (Input.GetKeyDown(App.instance.arcadeConfig.hotkey_InsertCoin_Joystick) || Input.GetKeyDown(App.instance.arcadeConfig.hotkey_InsertCoin_Joystick2) || Input.GetKeyDown(App.instance.arcadeConfig.hotkey_InsertCoin_Keyboard))
        {
            TokenInserted();
        }
        else if (Input.GetKeyDown(App.instance.arcadeConfig.hotkey_IncreaseConsolationCreditThreshold))
        {
            ChangeConsolationCreditThreshold(1);
        }
        else if (Input.GetKeyDown(App.instance.arcadeConfig.hotkey_DecreaseConsolationCreditThreshold))
        {
            ChangeConsolationCreditThreshold(-1);
        }
        else if (Input.GetKeyDown(App.instance.arcadeConfig.hotkey_ResetCredits))
        {
            ResetCredits();
        }
    }

    private void ChangeConsolationCreditThreshold(int change)
    {
        consolationCreditThreshold += change;
        // Lower bound only: at 0, pressing decrease leaves 0, and there is no upper limit.
        if (consolationCreditThreshold < 0)
        {
            consolationCreditThreshold = 0;
        }
        // The new threshold is saved at once so it survives a restart.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(consolationCreditsThresholdKey, consolationCreditThreshold);
        App.SavePlayerPrefs();

        ArcadeCreditsDisplay.reference.ShowStaffControlsText("Consolation\nCredit\nThreshold:\n" + consolationCreditThreshold);
    }

    // Hopefully this will never be used, but I need it for attract mode debugging
    private void ResetCredits()
    {
        // Only paid credits are cleared; the consolation pool keeps its value.
        credits = 0;
        ArcadeCreditsDisplay.reference.ShowStaffControlsText("Credits Reset");
        SaveCredits();
        UpdateTextIfPresent(false);
    }

    private void TokenInserted()
    {
        ArcadeConfig arcadeConfig = App.instance.arcadeConfig;
        AddCredits(arcadeConfig.creditsPerPayment);
        // Added after AddCredits and, unlike the credits, not saved.
        consolationCredits += arcadeConfig.consolationCreditsPerPayment;
    }

    // Returns true if a credit was used,
    // or returns false if credit mode off, 
    // or returns false if no consolation credit exists
    public bool UseConsolationCredit()
    {
        // Free play blocks conversion even when consolation credits remain.
        if (consolationCredits > 0 && freePlayModeEnabled == false)
        {
            consolationCredits--;
            // Converting goes through AddCredits, so the credit is saved and shown with the
            // animation.
            AddCredits(1);
            ArcadeCreditsDisplay.reference.SetConsolationCreditTextVisible(true);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ResetConsolationCredits()
    {
        // Only the in-memory pool is cleared; nothing is saved.
        consolationCredits = 0;
    }

    public void AddCredits(int creditsToAdd)
    {
        credits += creditsToAdd;

        SaveCredits();
        UpdateTextIfPresent(true);
        UpdateButtonIfPresent();
    }

    public void SubtractCredit()
    {
        // In free play credits are never spent, but the consolation text is still hidden below.
        if (freePlayModeEnabled == false)
        {
            credits--;
            // Clamped so a spend at 0 credits leaves 0, not -1.
            if (credits < 0)
            {
                credits = 0;
            }

            SaveCredits();
            UpdateTextIfPresent(false);
        }

        // No matter what
        ArcadeCreditsDisplay.reference.SetConsolationCreditTextVisible(false);
    }

    public int GetCredits()
    {
        if(freePlayModeEnabled == true)
        {
            // Free play reports at least one credit so a game can always start: credits 0 gives 1,
            // credits 3 gives 3.
            if(credits == 0)
            {
                return 1;
            }
            return credits;
        }
        else
        {
            return credits;
        }
    }

    public int GetConsolationCreditThreshold()
    {
        return consolationCreditThreshold;
    }

    private void ToggleFreePlay()
    {
        // The new state is pushed to the display, text and icon before being saved.
        freePlayModeEnabled = !freePlayModeEnabled;

        if(ArcadeCreditsDisplay.reference != null)
        {
            ArcadeCreditsDisplay.reference.SetFreePlay(freePlayModeEnabled);
        }
        UpdateTextIfPresent(false);

        UpdateButtonIfPresent();

        SaveFreePlay();
    }

    private void SaveFreePlay()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(freeplayPlayerPrefKey, freePlayModeEnabled);
        App.SavePlayerPrefs();
    }

    public bool GetFreePlay()
    {
        return freePlayModeEnabled;
    }

    private void UpdateButtonIfPresent()
    {
        if (ArcadeIcon.reference != null)
        {
            ArcadeIcon.reference.PlayerAddedCredits();
        }
    }

    private void UpdateTextIfPresent(bool showAnimation)
    {
        if (ArcadeCreditsDisplay.reference != null)
        {
            ArcadeCreditsDisplay.reference.UpdateCreditsText(credits, showAnimation);
        }
    }
}
