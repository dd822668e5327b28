/*
 * Keeps per-run counters and, after a run, turns them and the final score into achievement unlocks
 * and incremental progress. StartManually must be called first: it publishes instance, resets the
 * counters and records the platform, fetching MobileStoreServices only on the mobile store.
 * EvaluateStatsForUnlocks unlocks every score tier reached and feeds the run totals into the
 * incremental achievements. It checks the remaining achievements only if a hyperdrive happened.
 * Only the mobile store path reaches a service.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementTracker : MonoBehaviour {

    /// <summary>
    /// Stays null until StartManually runs.
    /// </summary>
    public static AchievementTracker instance;

    //Store the platform
    Platform platform;

    //Platform instances
    MobileStoreServices c_MobileStoreServices;

    //Common Achievements
    int ach_Score10_Steam            = 0;
    /// <summary>
    /// Each achievement pairs a string id sent to MobileStoreServices with a numeric id that is
    /// only written to the log.
    /// </summary>
    string ach_Score10_Mobile        = "achievement_switch_cadet";
    int ach_Score50_Steam            = 1;
    string ach_Score50_Mobile        = "achievement_switch_officer";
    int ach_Score100_Steam           = 2;
    string ach_Score100_Mobile       = "achievement_switch_lieutenant";
    int ach_Score250_Steam           = 3;
    string ach_Score250_Mobile       = "achievement_switch_commander";
    int ach_Score500_Steam           = 4;
    string ach_Score500_Mobile       = "achievement_switch_captain";
    int ach_Score750_Steam           = 5;
    string ach_Score750_Mobile       = "achievement_switch_commodore";
    int ach_Score1000_Steam          = 6;
    string ach_Score1000_Mobile      = "achievement_switch_marshal";
    int ach_Hyperdrive_Steam         = 7;
    string ach_Hyperdrive_Mobile     = "achievement_hyperdrive";
    int ach_MissNoPowerups_Steam     = 8;
    string ach_MissNoPowerups_Mobile = "achievement_sector_sweep";
    int ach_Shield_Steam             = 9;
    string ach_Shield_Mobile         = "achievement_shields_online";
    int ach_Boss_Steam               = 10;
    string ach_Boss_Mobile           = "achievement_the_big_red_one";
    
    // Ticker Achievements (Platform Specific)
    string ach_StatKills_Mobile = "achievement_xenocide";
    /// <summary>
    /// These incremental ids have no numeric counterpart, and they receive this run's totals.
    /// </summary>
    string ach_StatPowerups_Mobile = "achievement_power_shower";
    string ach_StatHyperdrives_Mobile = "achievement_ultrahyperdrive";
    string ach_StatBosses_Mobile = "achievement_yakety_sacs";

    // Other Achievements
    int ach_Sector_Steam = 15;
    string ach_Sector_Mobile = "achievement_7th_heaven";

    //Tracking
    public ObscuredInt trackAliensKilled = 0;
    /// <summary>
    /// Per-run counters; ResetStats returns them to these starting values, with the sector starting
    /// at 1.
    /// </summary>
    public ObscuredInt trackBossesKilled = 0;
    public ObscuredInt trackSectorReached = 1;
    public ObscuredInt trackHyperdrives = 0;
    public ObscuredInt trackPowerupsGained = 0;
    public ObscuredBool trackShieldAcquired = false;
    public ObscuredBool trackPowerupMissed = false;
    public ObscuredBool trackCompletedSectorWithoutMisses = false;

    //Called if platform support is confirmed
    public void StartManually(Platform platformPassedIn)
    {
        instance = this;
        ResetStats();
        platform = platformPassedIn;

        if (platform == Platform.MobileStore)
        {
            c_MobileStoreServices = GetComponent<MobileStoreServices>();
        }
        else
        {
            // Off the mobile store c_MobileStoreServices stays null, but it is never used there,
            // because unlock and increment both check the platform first.
            Debug.LogError("Achievements are not supported on this platform " + platform);
        }
    }

    public void ResetStats()
    {
        trackAliensKilled = 0;
        trackBossesKilled = 0;
        trackSectorReached = 1;
        trackHyperdrives = 0;
        trackPowerupsGained = 0;
        trackShieldAcquired = false;
        trackPowerupMissed = false;
        trackCompletedSectorWithoutMisses = false;
    }

    /// <summary>
    /// The numeric id only reaches this log line; on other platforms nothing further happens.
    /// </summary>
    void UnlockGenericAchievement(string mobile, int steam)
    {
        Debug.Log("Unlocked achievement " + mobile + ", " + steam);
        if (platform == Platform.MobileStore)
        {
            Debug.Log("Mobile! " + c_MobileStoreServices);
            c_MobileStoreServices.UnlockAchievement(mobile);
        }
    }

    void IncrementGenericAchievement(string mobile, int value)
    {
        if (platform == Platform.MobileStore) {
            // Passes the run's raw count, so 12 kills this run sends 12.
            c_MobileStoreServices.IncrementAchievement(mobile, value);
        }
    }

    public void EvaluateStatsForUnlocks(ObscuredInt finalScore)
    {
        // The tiers are nested, so a score unlocks every lower tier as well. A score of 300
        // unlocks 10, 50, 100 and 250 and stops at 500, while anything under 10 unlocks none.
        if (finalScore >= 10)
        {
            UnlockGenericAchievement(ach_Score10_Mobile, ach_Score10_Steam);

            if (finalScore >= 50)
            {
                UnlockGenericAchievement(ach_Score50_Mobile, ach_Score50_Steam);
                if (finalScore >= 100)
                {
                    UnlockGenericAchievement(ach_Score100_Mobile, ach_Score100_Steam);
                    if (finalScore >= 250)
                    {
                        UnlockGenericAchievement(ach_Score250_Mobile, ach_Score250_Steam);
                        if (finalScore >= 500)
                        {
                            UnlockGenericAchievement(ach_Score500_Mobile, ach_Score500_Steam);
                            if (finalScore >= 750)
                            {
                                UnlockGenericAchievement(ach_Score750_Mobile, ach_Score750_Steam);
                                if (finalScore >= 1000)
                                {
                                    UnlockGenericAchievement(ach_Score1000_Mobile, ach_Score1000_Steam);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Zero counts are skipped, so no empty increments are sent.
        if (trackAliensKilled > 0)
        {
            IncrementGenericAchievement(ach_StatKills_Mobile, trackAliensKilled);
        }

        if (trackPowerupsGained > 0)
        {
            IncrementGenericAchievement(ach_StatPowerups_Mobile, trackPowerupsGained);
        }
        
        // The no-miss, shield, boss and sector achievements are only checked inside this branch. A
        // run without a hyperdrive earns none of them, even if their counters qualify.
        if (trackHyperdrives > 0)
        {
            UnlockGenericAchievement(ach_Hyperdrive_Mobile, ach_Hyperdrive_Steam);
            IncrementGenericAchievement(ach_StatHyperdrives_Mobile, trackHyperdrives);

            if (trackCompletedSectorWithoutMisses)
            {
                UnlockGenericAchievement(ach_MissNoPowerups_Mobile, ach_MissNoPowerups_Steam);
            }

            if (trackShieldAcquired)
            {
                UnlockGenericAchievement(ach_Shield_Mobile, ach_Shield_Steam);
            }

            if (trackBossesKilled > 0)
            {
                UnlockGenericAchievement(ach_Boss_Mobile, ach_Boss_Steam);
                IncrementGenericAchievement(ach_StatBosses_Mobile, trackBossesKilled);
            }

            // A sector of 7 or more, for example 7 itself, unlocks the sector achievement.
            if (trackSectorReached >= 7)
            {
                UnlockGenericAchievement(ach_Sector_Mobile, ach_Sector_Steam);
            }
        }
    } 
}
