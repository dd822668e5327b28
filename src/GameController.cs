/*
 * Runs one play session as a stage machine that moves from the title prompt through normal
 * sectors, timed hyperdrive jumps and boss sectors to game over. Awake picks the settings for the
 * current game mode, initialises the spawner, score, name and hyperdrive components on the same
 * object, then shows a greeting and waits for StartGame. Hyperdrive calls EndHyperdrive when its
 * timer runs out, and the sector counters then decide whether the next sector is normal or a boss.
 * Enemies, powerups and shields report in through the public callbacks, which feed score, stats
 * and achievement tracking, and PlayerDied hands over to GameOver.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Thinksquirrel.Utilities;
using I2.Loc;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    private enum GameStage
    {
        PressStart, NormalSector, Hyperdrive, BossSector, GameOver
    }

    ShieldSpawner cShieldSpawner;
    Hyperdrive cHyperdrive;
    TimeoutReturnToTitle cTimeout;

    private GameStage mGameStage;
    private GameMode currentGameMode;
    private Player player;
    private PlayerShield playerShield;
    private bool playerIsDead = false;

    /// <summary>
    /// Current sector number, starting at 1 and raised by one per hyperdrive; it is shown in
    /// next-sector dialogue and passed to unlock, score and stats code.
    /// </summary>
    private ObscuredInt sector = 1;
    /// <summary>
    /// Overwritten in Awake from the mode settings; a value of 0 or less keeps the shield spawner
    /// off unless gif capture mode is on.
    /// </summary>
    private ObscuredInt shieldAppearanceSector = 2;
    /// <summary>
    /// Countdown of normal sectors before a boss. With the starting value 3, sectors 1 to 3 are
    /// normal and the hyperdrive out of sector 3 drops it to 0, so sector 4 is a boss and it resets
    /// to 3. Leaving the boss does not count down, so sectors 5 to 7 are normal and 8 is the next
    /// boss.
    /// </summary>
    private ObscuredInt sectorsUntilBoss = 3;
    /// <summary>
    /// True during and just after a boss sector; it stops EndHyperdrive counting down and is passed
    /// to EnemySpawner.StartSpawning before being cleared.
    /// </summary>
    private bool lastSectorWasBoss;

    private float timeStarted;

    [Header("Gameplay Settings")]
    [SerializeField] private GameModeSettings settingsNormal;
    [SerializeField] private GameModeSettings settingsCoinGrab;
    [SerializeField] private GameModeSettings settingsOnslaught;

    private enum DialogueType { Greeting, NextSector, GameOverGood, GameOverBad }
    [Header("Random Dialogue")]
    [SerializeField] private RandomDialogueLines greetingsLines;
	[SerializeField] private RandomDialogueLines nextSectorLines;
	[SerializeField] private RandomDialogueLines gameOverGoodLines;
	[SerializeField] private RandomDialogueLines gameOverBadLines;
    [SerializeField] private RandomDialogueLines gameOverGoodLinesSpecialEvent;
	[SerializeField] private RandomDialogueLines gameOverBadLinesSpecialEvent;

    [Header("Scene References")]
    [SerializeField] private GameObject tapToStartObject;
    
    // Helpers for other scripts to access
    public static Camera mainCam;
    public static CameraShake cameraShake;

    [Header("DEBUG")]
    [SerializeField] private ObscuredBool forceBossStage = false;

    private void Awake ()
    {
        instance = this;

        mainCam = Camera.main;
        cameraShake = mainCam.GetComponent<CameraShake>();

        player = FindObjectOfType(typeof(Player)) as Player;
        playerShield = FindObjectOfType(typeof(PlayerShield)) as PlayerShield;

        mGameStage = GameStage.PressStart;
        currentGameMode = App.GetGameMode();

        GameModeSettings gameModeSettings;
        // Coin grab and onslaught have their own settings; any other mode, normal included, falls
        // back to the normal settings.
        switch(currentGameMode)
        {
            case GameMode.CoinGrab:
                gameModeSettings = settingsCoinGrab;
                break;
            case GameMode.Onslaught:
                gameModeSettings = settingsOnslaught;
                break;
            default:
                gameModeSettings = settingsNormal;
                break;
        }

        cShieldSpawner = GetComponent<ShieldSpawner>();
        cHyperdrive = GetComponent<Hyperdrive>();
        cTimeout = GetComponent<TimeoutReturnToTitle>();
        GetComponent<EnemySpawner>().Initialise(gameModeSettings.startDelayBetweenEnemies, gameModeSettings.waveStartDelayDampener, gameModeSettings.startDelayReduction, gameModeSettings.poolObjectType);
        GetComponent<PowerupSpawner>().Initialise(gameModeSettings.powerupSpawnDelayMin, gameModeSettings.powerupSpawnDelayMax);
        cHyperdrive.Initialise(gameModeSettings.hyperdriveDuration);
        GetComponent<ScoreManager>().Initialise();
        // NameManager must be initialised before the greeting below, since PrepareDialogue inserts
        // the generated name.
        GetComponent<NameManager>().Initialise();

        shieldAppearanceSector = gameModeSettings.shieldAppearanceSector;

        if (App.usingAchievements)
        {
            AchievementTracker.instance.ResetStats();
        }

        if (App.GetShowAds())
        {
            AdLogic.instance.IncrementGamesPlayed();
        }

        // Intro dialog
        PrepareDialogue(DialogueType.Greeting, greetingsLines);

        // Arcade and special-event builds start an idle timer on the title prompt; StartGame
        // cancels it.
        if (App.instance.appConfig.platform == Platform.Arcade || App.IsSpecialEventBuild())
        {
            cTimeout.StartTimer();
        }
        tapToStartObject.SetActive(true);
    }

    /// <summary>
    /// Called when the player leaves the title prompt: hides the prompt, stops the idle timer,
    /// enables the spawners and the player, and opens sector 1 as a normal sector.
    /// </summary>
    public void StartGame()
    {
        tapToStartObject.SetActive(false);
        cTimeout.CancelTimer();

        forceBossStage = false;
        if (forceBossStage == false)
        {
            EnemySpawner.instance.enabled = true;
            PowerupSpawner.instance.enabled = true;
            StartNormalSector();
        }
        else
        {
            StartBossSector();
        }

        EscapeButton.instance.gameObject.SetActive(false);

        DialogueManager.instance.SkipText();
        
        if (App.GetShowAds())
        {
            AdLogic.instance.HideBanner(1f);
        }

        player.enabled = true;

        if (App.instance.appConfig.logPlayerStatsToFile)
        {
            LogEventDataToFile.reference.PlayerStartedGame();
        }
    }

    /// <summary>
    /// Stops powerups and music, turns the background to its death colour, counts the death, and
    /// lets GameOver run the rest of the end sequence.
    /// </summary>
    public void PlayerDied()
    {
        playerIsDead = true;
        PowerupSpawner.instance.StopSpawning();
        EdgeDithering.edgeDitheringObject.SetActive(false);

        FlashBackground.instance.TurnColourOfDeath();
        ScoreCounter.instance.PlayerDied();
        Jukebox.reference.StopAll(0f);

        Stats.instance.statDeaths++;

        if (App.instance.appConfig.logPlayerStatsToFile)
        {
            LogEventDataToFile.reference.PlayerDied(ScoreManager.instance.GetFinalScore(), sector, NameManager.instance.GetName());
        }

        // This is a sanity check
        if (Stats.instance.statSector < 1) Stats.instance.statSector = 1;

        GameOver.instance.TriggerGameOver();
    }

    /// <summary>
    /// Clears the field, ends any boss fight, raises the sector and multiplier, records stats and
    /// achievements, shows the next-sector line and starts the timed hyperdrive that later calls
    /// EndHyperdrive.
    /// </summary>
    public void StartHyperdrive()
    {
        // Kill all existing enemies immediately.
        Enemy[] enemiesArray = FindObjectsOfType(typeof(Enemy)) as Enemy[];
        foreach (Enemy enemy in enemiesArray)
        {
            enemy.ForceKillEnemy(false);
        }

        // EndBossSector is called only from here, so a boss fight ends only when a hyperdrive is
        // triggered.
        if (mGameStage == GameStage.BossSector)
        {
            EndBossSector();
        }

        // Raised before the notifications and the dialogue so they all see the new number, e.g. 2
        // after leaving sector 1.
        sector++;
        UnlockPopup.instance.ReachedNewSector(sector);
        ScoreCounter.instance.SectorIncreased(sector);
        ScoreManager.instance.IncreaseMultiplier();

        EnemySpawner.instance.StopSpawning();
        if (currentGameMode == GameMode.CoinGrab) PowerupSpawner.instance.StartCoinGrab();

        // Track details for UnlockAchievements
        if (App.usingAchievements)
        {
            AchievementTracker.instance.trackSectorReached = sector;
            AchievementTracker.instance.trackHyperdrives++;
            // A sector counts as completed without misses only while MissedPowerup has not set
            // trackPowerupMissed.
            if(!AchievementTracker.instance.trackPowerupMissed)
            {
                AchievementTracker.instance.trackCompletedSectorWithoutMisses = true;
            }
        }

        Stats.instance.statHyperdrives++;
        if (sector >= Stats.instance.statSector) Stats.instance.statSector = sector;
        
        PrepareDialogue(DialogueType.NextSector, nextSectorLines);
        
        // Start the hyperdrive sequence!
        cHyperdrive.enabled = true;
        // The component is enabled just before this so its Update can poll the end time set here.
        cHyperdrive.StartHyperdriveEffects();

        // Message pops up too.
        GameplayText.instance.TriggeredHyperdrive();

        mGameStage = GameStage.Hyperdrive;
    }

    /// <summary>
    /// Called by Hyperdrive once its duration has passed; sectorsUntilBoss decides between a normal
    /// sector with a faster spawn rate and a boss.
    /// </summary>
    public void EndHyperdrive()
    {
        if (currentGameMode == GameMode.CoinGrab) PowerupSpawner.instance.StopCoinGrab();

        cHyperdrive.StopHyperdriveEffects();

        // Leaving a boss does not count against the next one, so each boss is followed by three
        // full normal sectors.
        if (!lastSectorWasBoss) sectorsUntilBoss--;

        if (sectorsUntilBoss > 0)
        {
            EnemySpawner.instance.IncreaseSpawnRateMajor();
            StartNormalSector();
        }
        else
        {
            sectorsUntilBoss = 3;
            StartBossSector();
        }
    }

    private void StartNormalSector()
    {
        // EnemySpawner is told whether this sector follows a boss before the flag is cleared.
        EnemySpawner.instance.StartSpawning(lastSectorWasBoss);
        lastSectorWasBoss = false;
        PowerupSpawner.instance.StartSpawning();
        
        // With shieldAppearanceSector 2, shields appear from sector 2 on; the spawner is enabled
        // the first time and told about each later sector.
        if ((shieldAppearanceSector > 0 && sector >= shieldAppearanceSector) || App.instance.gifCaptureMode)
        {
            if (!cShieldSpawner.enabled) cShieldSpawner.enabled = true;
            cShieldSpawner.ReachedNewSector();
        }
        Jukebox.reference.FadeInMain(1.25f);
        mGameStage = GameStage.NormalSector;
    }

    private void StartBossSector()
    {
        PowerupSpawner.instance.StopSpawning();
        cShieldSpawner.ReachedNewSector();
        EnemySpawner.instance.SpawnBoss();
        lastSectorWasBoss = true;
        mGameStage = GameStage.BossSector;
        Jukebox.reference.FadeOutMain(2f);
    }
    
    /// <summary>
    /// Finds the Boss in the scene, kills it and fades the boss music, then counts the kill and
    /// resumes the powerup spawning that StartBossSector stopped.
    /// </summary>
    private void EndBossSector()
    {
        Boss cBoss = FindObjectOfType(typeof(Boss)) as Boss;
        cBoss.KillBoss();
        Jukebox.reference.FadeOutBoss(0.5f);
        
        Stats.instance.statBosses++;

        if (App.usingAchievements)
        {
            AchievementTracker.instance.trackBossesKilled++;
        }

        PowerupSpawner.instance.StartSpawning();
    }
    

    // Externally-called checks.
    public void KilledEnemy(int scoreValue)
    {
        // A kill worth 0 or less adds no score but is still counted by the spawner and stats.
        if (scoreValue > 0) ScoreManager.instance.AddScore(scoreValue);

        EnemySpawner.instance.KilledEnemy();
        Stats.instance.statKills++;

        if (App.usingAchievements)
        {
            AchievementTracker.instance.trackAliensKilled++;
        }
    }

    public void CollectedPowerup(float xPosition)
    {
        GameplayText.instance.GotPowerup(xPosition);
        EnemySpawner.instance.CollectedPowerup();
        player.CollectPowerup();

        // In coin grab each collected powerup is worth one point on top of its usual effects.
        if (currentGameMode == GameMode.CoinGrab) ScoreManager.instance.AddScore(1);

        Stats.instance.statPowerups++;

        if (App.usingAchievements)
        {
            AchievementTracker.instance.trackPowerupsGained++;
        }
    }

    public void MissedPowerup(float xPosition)
    {
        player.MissPowerup();
        GameplayText.instance.MissedPowerup(xPosition);
        if (App.usingAchievements)
        {
            AchievementTracker.instance.trackPowerupMissed = true;
        }
    }

    /// <summary>
    /// Activates the player's shield and tells the shield spawner the player has one; LostShield
    /// clears that again.
    /// </summary>
    public void CollectedShield(float xPosition)
    {
        playerShield.enabled = true;
        playerShield.ActivateShield();
        cShieldSpawner.SetPlayerHasShield(true);

        GameplayText.instance.GotShield(xPosition);
        Stats.instance.statShields++;

        if (App.usingAchievements)
        {
            AchievementTracker.instance.trackShieldAcquired = true;
        }
    }

    public void LostShield()
    {
        cShieldSpawner.SetPlayerHasShield(false);
    }

    public void ShowGoodGameOverLine()
    {
        RandomDialogueLines lineList;

        // In special-event builds with these messages switched on, about half the lines come from
        // the special-event list; ShowBadGameOverLine makes the same choice for bad lines.
        if (App.IsSpecialEventBuild() && App.instance.appConfig.showSpecialEventGameOverMessages && Random.Range(0.0f, 1.0f) >= 0.5f)
        {
            lineList = gameOverGoodLinesSpecialEvent;
        }
        else
        {
            lineList = gameOverGoodLines;
        }

        PrepareDialogue(DialogueType.GameOverGood, lineList);
    }
    
    public void ShowBadGameOverLine()
    {
        RandomDialogueLines lineList;

        if (App.IsSpecialEventBuild() && App.instance.appConfig.showSpecialEventGameOverMessages && Random.Range(0.0f, 1.0f) >= 0.5f)
        {
            lineList = gameOverBadLinesSpecialEvent;
        }
        else
        {
            lineList = gameOverBadLines;
        }

        PrepareDialogue(DialogueType.GameOverBad, lineList);
    }

    /// <summary>
    /// Picks one line at random from lineList, which needs at least one entry, and sends it with
    /// that line's emotion; only next-sector lines hide after a delay.
    /// </summary>
    private void PrepareDialogue(DialogueType dType, RandomDialogueLines lineList)
    {
        string textToSend = string.Empty;
        Emotion emotionToSend;

        bool hideAfterDelay = false;

        // The integer overload of Random.Range excludes the maximum, so rand is always a valid
        // index, e.g. 0 to 4 for five lines.
        int rand = Random.Range(0, lineList.dialogueLines.Length);
        emotionToSend = lineList.dialogueLines[rand].dialogueEmotion;
        switch (dType)
		{
			case DialogueType.NextSector:
				hideAfterDelay = true;
				break;
			case DialogueType.GameOverGood:
				hideAfterDelay = false;
				break;
			case DialogueType.GameOverBad:
				hideAfterDelay = false;
				break;
			case DialogueType.Greeting:
				hideAfterDelay = false;
				break;
		}

        if (lineList.dialogueLines[rand].localise)
        {
            textToSend = LocalizationManager.GetTranslation(lineList.dialogueLines[rand].localisedToken);
        }
		else
        {
		    textToSend = lineList.dialogueLines[rand].dialogueText;
        }
		// Any line may contain ###### for the player's name; $$$ becomes the sector number only in
		// next-sector lines, e.g. 4 after entering sector 4.
		textToSend = textToSend.Replace("######", NameManager.instance.GetName());
        if (dType == DialogueType.NextSector) textToSend = textToSend.Replace("$$$", sector.ToString());
        
        DialogueManager.instance.DisplayDialogueRaw(textToSend, emotionToSend, hideAfterDelay);
    }

    public bool GetPlayerIsDead()
    {
        return playerIsDead;
    }

    public ObscuredInt GetSector()
    {
        return sector;
    }
}
