/*
 * Holds lifetime gameplay counters such as kills, misses, deaths and bosses as ObscuredInt fields
 * that other code updates directly. Initialise sets the static instance and loads every counter
 * from ObscuredPrefs; the values then live only in memory until SaveAllStats writes them all back,
 * capped at 99,999,999, and flushes through App.SavePlayerPrefs. Each counter pairs with one key
 * string below, so adding a stat means adding a field, a key, a load line and a save line.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Stats : MonoBehaviour
{
    /// <summary>
    /// Set only in Initialise, so it is null until that call.
    /// </summary>
    public static Stats instance;

    // All integer stats. Use Obscured for anti-cheat.
    [HideInInspector] public ObscuredInt statKills;
    /// <summary>
    /// Public so gameplay code can change them; ObscuredInt keeps the value masked in memory.
    /// </summary>
    [HideInInspector] public ObscuredInt statMisses;
    [HideInInspector] public ObscuredInt statSwitches;
    [HideInInspector] public ObscuredInt statBullets;
    [HideInInspector] public ObscuredInt statBulletsMissed;
    [HideInInspector] public ObscuredInt statDeaths;
    [HideInInspector] public ObscuredInt statPowerups;
    [HideInInspector] public ObscuredInt statPowerupsMissed;
    [HideInInspector] public ObscuredInt statShields;
    [HideInInspector] public ObscuredInt statShieldsMissed;
    [HideInInspector] public ObscuredInt statHyperdrives;
    [HideInInspector] public ObscuredInt statSector;
    [HideInInspector] public ObscuredInt statBosses;

    // Max value for statistics
    private int maxValue = 99999999;

    // PlayerPrefKeys
    string pPrefKey_Kills = "StatKills";
    /// <summary>
    /// Storage keys in ObscuredPrefs; renaming one leaves the old saved value unread and that stat
    /// loads from the default.
    /// </summary>
    string pPrefKey_Misses = "StatMisses";
    string pPrefKey_Switches = "StatSwitches";
    string pPrefKey_Bullets = "StatBullets";
    string pPrefKey_BulletsMissed = "StatBulletsMissed";
    string pPrefKey_Deaths = "StatDeaths";
    string pPrefKey_Powerups = "StatPowerups";
    string pPrefKey_PowerupsMissed = "StatPowerupsMissed";
    string pPrefKey_Shields = "StatShields";
    string pPrefKey_ShieldsMissed = "StatShieldsMissed";
    string pPrefKey_Hyperdrives = "StatHyperdrives";
    string pPrefKey_Sector = "StatSector";
    string pPrefKey_Bosses = "StatBosses";

    /// <summary>
    /// Must run before other code reads Stats.instance or the counters, since it is the only place
    /// loading happens.
    /// </summary>
    public void Initialise()
    {   
        instance = this;

        // Loading overwrites whatever the fields held, so calling Initialise again discards
        // unsaved changes.
        LoadAllStats();
    }

    // Load all previous stat PlayerPrefs and store them in member obscured variables
    private void LoadAllStats()
    {
        // A key never saved yet gives GetInt's default of 0, so a fresh install starts every
        // counter at 0.
        statKills = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Kills);
        statMisses = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Misses);
        statSwitches = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Switches);
        statBullets = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Bullets);
        statBulletsMissed = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_BulletsMissed);
        statDeaths = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Deaths);
        statPowerups = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Powerups);
        statPowerupsMissed = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_PowerupsMissed);
        statShields = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Shields);
        statShieldsMissed = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_ShieldsMissed);
        statHyperdrives = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Hyperdrives);
        statSector = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Sector);
        statBosses = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(pPrefKey_Bosses);
    }

    // Save all stats to member obscured variables and store in PlayerPrefs (Should be called once per game mode completion)
    public void SaveAllStats()
    {
        // Only the saved copy is capped; the in-memory counter keeps any larger value.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Kills, CappedStat(statKills));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Misses, CappedStat(statMisses));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Switches, CappedStat(statSwitches));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Bullets, CappedStat(statBullets));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_BulletsMissed, CappedStat(statBulletsMissed));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Deaths, CappedStat(statDeaths));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Powerups, CappedStat(statPowerups));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_PowerupsMissed, CappedStat(statPowerupsMissed));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Shields, CappedStat(statShields));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_ShieldsMissed, CappedStat(statShieldsMissed));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Hyperdrives, CappedStat(statHyperdrives));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Sector, CappedStat(statSector));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(pPrefKey_Bosses, CappedStat(statBosses));

        // All thirteen values are written first and then flushed once.
        App.SavePlayerPrefs();
    }

    // If the given statistic value is greater than the max value, use the max value. Otherwise use the given statistic value.
    private int CappedStat(int statValue)
    {
        // Clamps only from above: 123456789 saves as 99999999, 500 saves as 500, and negative
        // values pass through.
        return (statValue > maxValue) ? maxValue : statValue;
    }
}
