// Jobs 28 to 34, the parts the Start and Debug scenes reach: the arcade credits display and its
// operator keys, the special-event build, the stats log, the mobile store services, GIF capture and
// the debug tools.
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlatformTests
    {
        /// <summary>
        /// Screen dumps list each text object as its path, a colon and the quoted text, so this
        /// prefix plus a quoted value pins the credits counter's exact text.
        /// </summary>
        const string Credits = "ArcadeCreditsDisplay(Clone)/CreditsText: ";
        /// <summary>
        /// Prefix for the operator message line, whose quoted text keeps its line breaks as escaped
        /// \n sequences.
        /// </summary>
        const string Staff = "StaffControls/StaffControlsText: ";

        /// <summary>
        /// Each test boots its own host, so no state carries between tests except through a data
        /// folder passed back into Harness.Boot.
        /// </summary>
        [Fact]
        public void ArcadeOperatorKeysShowOnTheCreditsDisplayAndCreditsSurviveARestart()
        {
            // The returned options carry the new data folder, which the second boot below reuses
            // to check what was saved.
            Options options = Harness.Boot(new Options { Platform = Platform.Arcade });
            // The short wait lets the first scene finish loading before anything is read from the
            // screen.
            Harness.Keys("wait 0.2");
            // Screen here is UnityEngine.Screen, not Harness.Screen: the arcade build runs at a
            // height of 1920.
            Assert.Equal(1920, Screen.height);
            Assert.Null(Object.FindObjectOfType<BorderArtworkManager>());
            Assert.Contains(Credits + "\"0\"", Harness.Screen());
            // Two coin presses give two credits; each bracket press moves the consolation
            // threshold by one, so one RightBracket shows 11 and the two LeftBrackets below bring
            // it to 9.
            Harness.Keys("press C", "press C", "press RightBracket");
            string screen = Harness.Screen();
            Assert.Contains(Credits + "\"2\"", screen);
            Assert.Contains("CreditsLabel: \"CREDITS\"", screen);
            Assert.Contains(Staff + "\"Consolation\\nCredit\\nThreshold:\\n11\"", screen);
            // F turns on free play, which replaces the count with FREE PLAY and removes the
            // CREDITS label altogether.
            Harness.Keys("press LeftBracket", "press LeftBracket", "press F");
            screen = Harness.Screen();
            Assert.Contains(Credits + "\"FREE PLAY\"", screen);
            Assert.DoesNotContain("CreditsLabel", screen);
            Assert.Contains(Staff + "\"Consolation\\nCredit\\nThreshold:\\n9\"", screen);
            // Turning free play off again shows the stored count of 2, so free play hides the
            // credits but does not clear them.
            Harness.Keys("press F");
            Assert.Contains(Credits + "\"2\"", Harness.Screen());

            // Booting again on the same data folder stands in for a power cycle: the credit count
            // and the threshold of 9 must come back from saved prefs.
            Harness.Boot(new Options { Platform = Platform.Arcade }, options.Data);
            Harness.Keys("wait 0.2");
            Assert.Contains(Credits + "\"2\"", Harness.Screen());
            Assert.Equal(9, ArcadeCredits.instance.GetConsolationCreditThreshold());
            // R clears the credits to 0 and shows Credits Reset on the operator line.
            Harness.Keys("press R");
            Assert.Contains(Credits + "\"0\"", Harness.Screen());
            Assert.Contains(Staff + "\"Credits Reset\"", Harness.Screen());
        }

        [Fact]
        public void FreePlayShownAsNoCreditsWhenTurnedOffAfterARestart()
        {
            Options options = Harness.Boot(new Options { Platform = Platform.Arcade });
            // Free play is turned on with no coins inserted, then the host restarts on the same
            // folder.
            Harness.Keys("press F");
            Harness.Boot(new Options { Platform = Platform.Arcade }, options.Data);
            Harness.Keys("wait 0.2");
            Assert.Contains(Credits + "\"FREE PLAY\"", Harness.Screen());
            // With no coins ever inserted, turning free play off shows a count of 0.
            Harness.Keys("press F");
            Assert.Contains(Credits + "\"0\"", Harness.Screen());
        }

        [Fact]
        public void SpecialEventBuildForcesFreePlayEveryRunAndOpensTheStatsLog()
        {
            // The same options object is booted twice; the second boot overwrites Data with the
            // value it already holds, so both boots share one folder.
            Options options = new Options { Platform = Platform.Arcade, SpecialEvent = true, LogStats = true };
            Harness.Boot(options);
            // F here would turn free play off, yet after the restart it is on again, because the
            // special-event build forces it at each boot.
            Harness.Keys("press F");
            Harness.Boot(options, options.Data);
            Harness.Keys("wait 0.2");
            Assert.True(ArcadeCredits.instance.GetFreePlay());
            // Free play is on but its text is not shown on the special-event build.
            Assert.DoesNotContain("FREE PLAY", Harness.Screen());
            // Exactly one log file must exist after two boots, and it must start with the column
            // header.
            string[] logs = Directory.GetFiles(Path.Combine(options.Data, "Special_Event_Logs"));
            Assert.Single(logs);
            Assert.Contains(", NAME, SCORE, SECTOR, SURVIVED, GAP", File.ReadAllText(logs[0]));
        }

        [Fact]
        public void SpecialEventRunsAreLoggedOneLineEachAndMayEndOnTheEventLines()
        {
            // SpecialEventLines lets a finished run end on the event's own lines, such as the one
            // checked below.
            Options options = Harness.Boot(new Options { Platform = Platform.Arcade, SpecialEvent = true, SpecialEventLines = true, LogStats = true });
            // Three seconds reach the title and the Space presses move on to the screen that
            // starts each run.
            Harness.Keys("wait 3", "press Space", "wait 1");
            string lines = "";
            for (int run = 0; run < 3; run++)
            {
                Harness.Keys("press Space", "wait 0.3");
                // An alien spawned on the ship's position kills it at once, so each run ends with
                // a score of 0 in sector 1.
                ObjectPooler.reference.SpawnObjectFromPool(PoolObjectType.AlienNormal, Object.FindObjectOfType<Player>().transform.position);
                Harness.Keys("wait 1");
                // The screens of all three runs are joined so that the event line need only appear
                // after one of them.
                lines += Harness.Screen();
                Harness.Keys("wait 2", "press Space", "wait 1");
            }
            Assert.Contains("You're on the board", lines);
            string[] log = File.ReadAllLines(Directory.GetFiles(Path.Combine(options.Data, "Special_Event_Logs"))[0]);
            // One header line plus one line per run gives 4 lines for the 3 runs.
            Assert.Equal(4, log.Length);
            // The last run's line: date and time, a 3 to 8 letter upper-case name, score 0, sector
            // 1, then two decimal values for the remaining columns.
            Assert.Matches("^[0-9/]+ [0-9:]+, [A-Z]{3,8}, 0, 1, [0-9.]+, [0-9.]+$", log[3]);
        }

        [Fact]
        public void MobileStoreStartsItsServicesAndShowsSigningIn()
        {
            Harness.Boot(new Options { Platform = Platform.MobileStore });
            // Half a second is enough for the store services to start and the status text to read
            // SIGNING IN.
            Harness.Keys("wait 0.5");
            Assert.Contains("StatusText: \"SIGNING IN...\"", Harness.Screen());
            string log = Harness.Log.ToString();
            Assert.Contains("MobileStoreServices started manually", log);
            Assert.Contains("[SNS] Not signing in.", log);
            // No exception may appear anywhere in the captured output while the services start.
            Assert.DoesNotContain("Exception", log);
            Assert.True(App.usingAchievements);
            Assert.True(App.GetShowAds());
            Assert.False(App.GetOwnsBonusContent());
            // Both singletons must be the components on the App object rather than separate
            // instances.
            Assert.Same(App.instance.GetComponent<AchievementTracker>(), AchievementTracker.instance);
            Assert.Same(App.instance.GetComponent<AdLogic>(), AdLogic.instance);
        }

        [Fact]
        public void AchievementsUnlockEveryScoreTierReachedAndTheRestOnlyAfterAHyperdrive()
        {
            Harness.Boot(new Options { Platform = Platform.MobileStore });
            AchievementTracker tracker = AchievementTracker.instance;
            // Stats are set by hand and evaluated directly, with no run played.
            tracker.trackBossesKilled = 1;
            tracker.trackAliensKilled = 12;
            // A score of 300 reaches the commander tier but not captain; the 12 aliens are sent as
            // an increment of 12, while the boss achievement stays locked without a hyperdrive.
            tracker.EvaluateStatsForUnlocks(300);
            string log = Harness.Log.ToString();
            Assert.Contains("[SNS] Attempting to unlock achievement: achievement_switch_commander", log);
            Assert.DoesNotContain("achievement_switch_captain", log);
            Assert.Contains("[SNS] Attempting to increment achievement: achievement_xenocide, value = 12", log);
            Assert.DoesNotContain("achievement_the_big_red_one", log);
            tracker.trackHyperdrives = 1;
            // Once a hyperdrive is counted, even a score of 5 unlocks the hyperdrive achievement
            // and the boss one held back before.
            tracker.EvaluateStatsForUnlocks(5);
            log = Harness.Log.ToString();
            Assert.Contains("unlock achievement: achievement_hyperdrive", log);
            Assert.Contains("unlock achievement: achievement_the_big_red_one", log);
        }

        [Fact]
        public void InterstitialOnlyAfterEnoughGamesAndEnoughTime()
        {
            Harness.Boot(new Options { Platform = Platform.MobileStore });
            // Six games played within the first moments after boot are not enough to allow an
            // interstitial.
            for (int i = 0; i < 6; i++)
            {
                AdLogic.instance.IncrementGamesPlayed();
            }
            Assert.False(AdLogic.instance.InterstitialAllowed());
            // After 91 seconds of game time, one more game makes an interstitial allowed.
            Harness.Keys("wait 91");
            AdLogic.instance.IncrementGamesPlayed();
            Assert.True(AdLogic.instance.InterstitialAllowed());
            // Showing the interstitial starts the count again, so a single further game is
            // refused.
            AdLogic.instance.ShowInterstitial();
            AdLogic.instance.IncrementGamesPlayed();
            Assert.False(AdLogic.instance.InterstitialAllowed());
        }

        [Fact]
        public void GifCaptureHidesTheBorderArtAndAddsItsCanvas()
        {
            Harness.Boot(new Options { GifCapture = true });
            Harness.Keys("wait 0.2");
            Assert.Null(Object.FindObjectOfType<BorderArtworkManager>());
            // The capture canvas is spawned from a prefab, hence the (Clone) suffix on its name.
            Assert.Contains(Object.FindObjectsOfType<Canvas>(), c => c.name == "GifCaptureCanvas(Clone)");
        }

        [Fact]
        public void DebugSceneCyclesDialogueLinesAndLanguages()
        {
            Harness.Boot(new Options { Scene = "Debug" });
            Harness.Keys("wait 1");
            // The Debug scene opens on the first dialogue key with its English text.
            Assert.Contains("DialogueStringLengthChecker: \"DL_BUTTON_Play\"", Harness.Screen());
            Assert.Contains("DialogueText: \"Let's fly!", Harness.Screen());
            // Return enters the line list, DownArrow steps to the next key and Return confirms it.
            Harness.Keys("press Return", "press DownArrow", "press Return");
            Assert.Contains("DialogueStringLengthChecker: \"DL_GREETING_1\"", Harness.Screen());
            // This sequence switches the language to Japanese; the two-second wait lets the switch
            // take effect and be logged.
            Harness.Keys("press DownArrow", "press Return", "press UpArrow", "press UpArrow", "press Return", "wait 2");
            Assert.Contains("LANGUAGE = Japanese", Harness.Log.ToString());
            Assert.Contains("DialogueStringLengthChecker: \"DL_BUTTON_Colours\"", Harness.Screen());
            Assert.Contains("DialogueText: \"好きな色を選んで。", Harness.Screen());
            // The last choice in the language list puts the localisation back to English.
            Harness.Keys("press DownArrow", "press DownArrow", "press Return");
            Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
        }

        [Fact]
        public void ArcadeTitleAsksForACoinUntilACreditIsIn()
        {
            Harness.Boot(new Options { Platform = Platform.Arcade });
            Harness.Keys("wait 3");
            string screen = Harness.Screen();
            // Without a credit the title shows INSERT COIN and no prompt to start.
            Assert.Contains("ArcadeIcon/InsertCoin/Label: \"INSERT COIN\"", screen);
            Assert.DoesNotContain("PRESS TO START", screen);
            Harness.Keys("press C", "wait 0.3");
            Assert.Contains("ArcadeIcon/PressToPlay: \"PRESS TO START\"", Harness.Screen());
            Assert.DoesNotContain("Error", Harness.Log.ToString());
            // The jukebox is listed among the playing audio on the screen dump; M mutes it, which
            // removes that entry.
            Assert.Contains("audio Jukebox/MusicMain", Harness.Screen());
            Harness.Keys("press M");
            Assert.DoesNotContain("audio Jukebox", Harness.Screen());
        }

        [Fact]
        public void ArcadeRunSpendsACreditALowScoreEarnsAConsolationOneAndIdleScreensGoBackToTheTitle()
        {
            Harness.Boot(new Options { Platform = Platform.Arcade });
            // One coin, then two Space presses start a run, which spends the only credit.
            Harness.Keys("wait 3", "press C", "press Space", "wait 1", "press Space", "wait 0.3");
            Assert.Equal(0, ArcadeCredits.instance.GetCredits());
            // Dying at once scores too little, so a consolation credit of 1 comes back and the
            // prompt reads PLAY AGAIN.
            Die(Object.FindObjectOfType<Player>());
            string screen = Harness.Screen();
            Assert.Contains("ArcadeIcon/PressToPlay: \"PLAY AGAIN\"", screen);
            Assert.Contains(Credits + "\"1\"", screen);
            // Left idle for 91 seconds, the game-over screen returns to the title.
            Harness.Keys("wait 91");
            Assert.Equal("Title", Engine.ActiveScene);
            // Space from the title, then 31 idle seconds, logs a timeout and returns to the title
            // without spending the credit.
            Harness.Keys("wait 3", "press Space", "wait 31");
            Assert.Contains("Timeout!", Harness.Log.ToString());
            Assert.Equal("Title", Engine.ActiveScene);
            Assert.Equal(1, ArcadeCredits.instance.GetCredits());
        }

        [Fact]
        public void ArcadeGameOverWithNoCreditLeftAsksForACoinThenPlaysAgain()
        {
            Harness.Boot(new Options { Platform = Platform.Arcade });
            Harness.Keys("wait 3", "press C");
            // Ten LeftBracket presses move the consolation threshold so that this run's score
            // earns no consolation credit, leaving none after the run.
            for (int i = 0; i < 10; i++)
            {
                Harness.Keys("press LeftBracket");
            }
            Harness.Keys("press Space", "wait 1", "press Space", "wait 0.3");
            Die(Object.FindObjectOfType<Player>());
            string screen = Harness.Screen();
            Assert.Contains("ArcadeIcon/InsertCoin/Label: \"INSERT COIN\"", screen);
            Assert.DoesNotContain("PLAY AGAIN", screen);
            // Inserting a coin on the game-over screen swaps INSERT COIN for PLAY AGAIN.
            Harness.Keys("press C", "wait 0.1");
            Assert.Contains("ArcadeIcon/PressToPlay: \"PLAY AGAIN\"", Harness.Screen());
            Harness.Keys("press Space", "wait 1");
            // The credit is still unspent while the start prompt is shown.
            Assert.Contains("PRESS SPACE TO START", Harness.Screen());
            Assert.Equal(1, ArcadeCredits.instance.GetCredits());
        }

        /// <summary>From the title into a run, started by a press (or a tap on mobile).</summary>
        static Player Run(Options options, string start = "press Space")
        {
            Harness.Boot(options);
            // Three seconds reach the title, Return picks the play option, and the start input
            // begins the run; the last wait lets the ship spawn.
            Harness.Keys("wait 3", "press Return", "wait 1", start, "wait 0.3");
            return Object.FindObjectOfType<Player>();
        }

        static void Die(Player ship)
        {
            // An alien spawned on the ship kills it; three seconds cover the death and the
            // game-over screen.
            ObjectPooler.reference.SpawnObjectFromPool(PoolObjectType.AlienNormal, ship.transform.position);
            Harness.Keys("wait 3");
        }

        [Fact]
        public void MobileRunStartsByTapAndPostsItsScoreAndAchievementsAtGameOver()
        {
            Player ship = Run(new Options { Platform = Platform.MobileStore }, "touch");
            Assert.Contains("audio Jukebox/MusicMain", Harness.Screen());
            // Adding 300 points directly gives a score that both posts to the leaderboard and
            // reaches the commander tier.
            ScoreManager.instance.AddScore(300);
            Die(ship);
            string log = Harness.Log.ToString();
            Assert.Contains("[SNS] Attempting to post to leaderboard: leaderboard_best_score, obscured score = 300", log);
            Assert.Contains("[SNS] Attempting to unlock achievement: achievement_switch_commander", log);
            Assert.DoesNotContain("Exception", log);
            // After a game over the plus-menu icon shows the Rate sprite.
            Assert.Equal("Rate", Object.FindObjectOfType<PlusMenuIcon>().GetComponent<ButtonObject>().icon.sprite.name);
            Harness.Keys("press Return", "wait 1", "touch", "wait 0.3");
            Die(Object.FindObjectOfType<Player>());
            // The banner flag is private and stored as an ObscuredBool, so it is read by
            // reflection and cast back to bool; it is set after the second game over.
            object banner = typeof(AdLogic).GetField("displayingBanner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AdLogic.instance);
            Assert.True((bool)(CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)banner);
        }

        [Fact]
        public void CheatingRecoloursTheFinalScoreAndPostsNothing()
        {
            Player ship = Run(new Options { Platform = Platform.MobileStore }, "touch");
            // With a speed hack detected, the score is neither posted nor used for achievements.
            Harness.Keys("cheat speedhack");
            ScoreManager.instance.AddScore(300);
            Die(ship);
            Assert.Contains("[SNS] Detected fiddling!! (Speed Hack)", Harness.Log.ToString());
            Assert.DoesNotContain("[SNS] Attempting", Harness.Log.ToString());
            // The final score text takes the chosen alien colour to mark the run.
            Assert.Equal(ColourManager.GetChosenColour(ColouredSpriteType.Alien),
                Object.FindObjectsOfType<UnityEngine.UI.Text>().First(t => t.name == "FinalScore").color);
        }

        [Fact]
        public void GifCaptureRaisesTheShipHidesThePowerBarAndSpawnsFaster()
        {
            Player ship = Run(new Options { GifCapture = true });
            // Capture mode raises the ship to y = -3, compared to three decimal places.
            Assert.Equal(-3f, ship.transform.position.y, 3);
            Assert.Null(Object.FindObjectOfType<PlayerWeaponBar>());
            Harness.Keys("wait 2");
            // At least five enemies after two seconds shows the faster spawning.
            Assert.True(Object.FindObjectsOfType<Enemy>().Length >= 5);
        }

        [Fact]
        public void SteamAndWebPlayerHaveTheirOwnLinkHintAndQuit()
        {
            Harness.Boot(new Options { Platform = Platform.Steam });
            Harness.Keys("wait 3");
            // Seven DownArrow presses reach the menu entry whose second option opens the store
            // page and requests a quit.
            for (int i = 0; i < 7; i++)
            {
                Harness.Keys("press DownArrow");
            }
            Harness.Keys("press Return", "press DownArrow", "press Return");
            Assert.Contains("OpenURL: https://store.steampowered.com/", Harness.Log.ToString());
            Assert.True(Engine.QuitRequested);

            Harness.Boot(new Options { Platform = Platform.WebPlayer });
            Harness.Keys("wait 3");
            string screen = Harness.Screen();
            // The web player shows its own key hint and has no quit entry in the main menu.
            Assert.Contains("Menu/Hint: \"ARROWS AND ENTER\"", screen);
            Assert.DoesNotContain("Main/Quit", screen);
        }
    }
}
