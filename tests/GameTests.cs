// Jobs 16 to 27: the Game scene, entered from the title and played by keys; then the rules the jobs
// rest on (spawn pacing, weapon power, hyperdrive and boss cadence, final score, high scores, names).
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test drives the host through Harness: Keys runs a script of key presses and game-time
    /// waits, and Screen returns the printed state that the assertions search.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// An alien spawned at this height and at the ship's x reaches the ship within 0.1 s in
        /// these tests, which is how they kill the ship or hit its shield.
        /// </summary>
        const float ShipY = -3.5f;

        /// <summary>Boots, waits for the title and presses Play: the Game scene shows its prompt.</summary>
        static Options Game(Options options = null, string data = null)
        {
            // The options Boot returns are the ones later passed to Harness.Prefs and read for
            // Data, so callers keep the returned value.
            options = Harness.Boot(options, data);
            // Three seconds on the title, then Return, then a second so the scene change that
            // LoadScene queues for the frame's end has happened.
            Harness.Keys("wait 3", "press Return", "wait 1");
            Assert.Equal("Game", Engine.ActiveScene);
            return options;
        }

        static Player Ship()
        {
            // Looked up on every call rather than cached, so it finds the ship of whichever Game
            // scene is current.
            return Object.FindObjectOfType<Player>();
        }

        /// <summary>A prefab the scene keeps (power-ups, dropper), made at a height above the ship.</summary>
        static GameObject Drop(string prefab, float above)
        {
            // A negative height places the prefab below the ship, as the missed-shield check does
            // with -2.
            Vector3 at = Ship().transform.position + new Vector3(0f, above, 0f);
            return Object.Instantiate(Engine.PrefabHolder.Find(prefab).gameObject, at, Quaternion.identity);
        }

        static Enemy Alien(float x, float y)
        {
            return (Enemy)ObjectPooler.reference.SpawnObjectFromPool(PoolObjectType.AlienNormal, new Vector3(x, y, 0f));
        }

        static T Field<T>(object target, string name)
        {
            // Only a non-public instance field declared on the runtime type itself is found; a
            // public field, or one declared private in a base class, gives null from GetField and
            // so a NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Each power-up is made half a unit above the ship with 0.1 s to take it before the next.
        /// In these tests five reach full power and a sixth triggers a hyperdrive.
        /// </summary>
        static void Collect(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Drop("Powerup", 0.5f);
                Harness.Keys("wait 0.1");
            }
        }

        [Fact]
        public void RunStartsOnTheFirstPressAfterTheGreeting()
        {
            // With this seed the greeting is the last of the four lines.
            Game(new Options { Seed = 3 });
            string screen = Harness.Screen();
            Assert.Contains("TapToStart/Prompt: \"PRESS SPACE TO START\"", screen);
            string name = NameManager.instance.GetName();
            Assert.InRange(name.Length, 3, 8);
            Harness.Keys("wait 3");
            Assert.Contains("Dialogue/Line: \"Let's go, " + name + "!", Harness.Screen());
            Assert.Equal("showButton", Object.FindObjectOfType<PressToStartButton>().GetComponent<Animator>().lastTrigger);
            // The first press starts the run and must not count as a switch, as the zero below
            // checks.
            Harness.Keys("press Space", "wait 0.1");
            Assert.DoesNotContain("PRESS SPACE", Harness.Screen());
            Assert.True(EnemySpawner.instance.enabled);
            Assert.Equal(0, (int)Stats.instance.statSwitches);
        }

        [Fact]
        public void EachPressFlipsAndFiresAndTheShipWraps()
        {
            Game();
            Harness.Keys("press Space", "wait 0.3");
            Assert.Equal(1, Ship().GetDirection());
            // Directions go 1, -1, 1, -1 over the four presses: three switches, while every press
            // fired, hence four bullets.
            Harness.Keys("press Space", "press Space", "press Space", "wait 0.1");
            Assert.Equal(-1, Ship().GetDirection());
            Assert.Equal(3, (int)Stats.instance.statSwitches);
            Assert.Equal(4, (int)Stats.instance.statBullets);
            // 60 waits of 0.05 s give 3 s of movement, and x must stay within ±4.75 at every
            // sample.
            for (int i = 0; i < 60; i++)
            {
                Harness.Keys("wait 0.05");
                Assert.InRange(Ship().transform.position.x, -4.75f, 4.75f);
            }
        }

        [Fact]
        public void ShotAliensScoreAndCount()
        {
            Game();
            Harness.Keys("press Space", "wait 0.1");
            // The next press flips the direction, so minus 0.2 times the current direction puts
            // the alien 0.2 ahead of the ship in its new direction.
            Alien(Ship().transform.position.x - 0.2f * Ship().GetDirection(), -2f);
            Harness.Keys("press Space", "wait 0.5");
            Assert.Contains("ScoreCounter/Score: \"1\"", Harness.Screen());
            Assert.Equal(1, (int)Stats.instance.statKills);
            // Spawned on the far side from the ship so it cannot be hit. It counts as one miss
            // between 0.5 s and 1 s later.
            EnemySpawner.instance.SpawnFromBoss(new Vector3(Ship().transform.position.x > 0f ? -3f : 3f, -2.5f, 0f));
            Harness.Keys("wait 0.5");
            Assert.Equal(0, (int)Stats.instance.statMisses);
            Harness.Keys("wait 0.5");
            Assert.Equal(1, (int)Stats.instance.statMisses);
        }

        [Fact]
        public void PowerupsRaiseAndLowerThePowerAndFullPowerBringsLaserAndWalls()
        {
            Game();
            Harness.Keys("press Space");
            Collect(5);
            GameObject laser = Ship().transform.Find("Laser").gameObject;
            Assert.True(laser.activeSelf);
            Assert.Contains("GameplayText/Powerup: \"POWER UP!\"", Harness.Screen());
            Assert.Contains("WarningSign/Warning: \"WARNING!\"", Harness.Screen());
            // Five power-ups show as weapon level 6 on the bar's Animator. One missed power-up
            // below takes it back to 5 and drops the laser.
            Assert.Equal(6, Object.FindObjectOfType<PlayerWeaponBar>().GetComponent<Animator>().GetInteger("WeaponLevel"));
            // The walls appear only after a delay, so the check waits 1.3 s past the warning.
            Harness.Keys("wait 1.3");
            Assert.True(Object.FindObjectOfType<WallController>().transform.Find("WallLeft").gameObject.activeSelf);
            GameController.instance.MissedPowerup(0f);
            Assert.False(laser.activeSelf);
            Assert.Contains("GameplayText/PowerupMissed: \"MISSED!\"", Harness.Screen());
            Assert.Equal(5, Object.FindObjectOfType<PlayerWeaponBar>().GetComponent<Animator>().GetInteger("WeaponLevel"));
        }

        [Fact]
        public void PowerBeyondFullIsAHyperdriveToTheNextSector()
        {
            Game();
            Harness.Keys("press Space", "wait 2");
            // Placed at (4, 5), away from the ship, to check that the hyperdrive removes enemies
            // already in play.
            Alien(4f, 5f);
            Collect(6);
            Assert.Equal(2, (int)GameController.instance.GetSector());
            Assert.Empty(Object.FindObjectsOfType<Enemy>());
            // Each sector adds 0.125 to the multiplier: 1.125 in sector 2 here, 1.25 in sector 3
            // in the final-score test.
            Assert.Equal(1.125f, (float)ScoreManager.instance.GetMultiplier());
            string screen = Harness.Screen();
            Assert.Contains("GameplayText/Hyperdrive: \"HYPERDRIVE!\"", screen);
            Assert.Contains("UnlockPopup/Panel/Text: \"NEW PALETTE: Sunset\"", screen);
            Assert.Contains("Sector/Number: \"2\"", screen);
            Harness.Keys("wait 4");
            Assert.Matches("Dialogue/Line: \"[^\"]*(Sector|sector) 2", Harness.Screen());
            Assert.Equal(2, (int)Stats.instance.statSector);
        }

        [Fact]
        public void BossComesEveryThirdSectorOpensItsEyesAndDiesAtTheNextHyperdrive()
        {
            Game(new Options { GodMode = true });
            Harness.Keys("press Space");
            Collect(6);
            Harness.Keys("wait 2");
            Collect(6);
            Harness.Keys("wait 2");
            // After two hyperdrives, in sector 3, there is no boss. The third hyperdrive, into
            // sector 4, brings one.
            Assert.Null(Object.FindObjectOfType<Boss>());
            Collect(6);
            Harness.Keys("wait 2");
            Boss boss = Object.FindObjectOfType<Boss>();
            Assert.NotNull(boss);
            Assert.Contains("WARNING!", Harness.Screen());
            // Its first attack is a stream of aliens; with this seed it sends the last of its counts, five.
            HashSet<Enemy> streamed = new HashSet<Enemy>();
            // 7.5 s sampled every 0.1 s. The set counts each Enemy object seen once, however long
            // it stays.
            for (int i = 0; i < 75; i++)
            {
                Harness.Keys("wait 0.1");
                streamed.UnionWith(Object.FindObjectsOfType<Enemy>());
            }
            Assert.Equal(5, streamed.Count);
            Assert.Contains("MusicBoss: BossMusic", Harness.Screen());
            BossEye[] eyes = Field<BossEye[]>(boss, "eyes");
            // Waits up to 40 s for the first eye to open, and stops as soon as it does.
            for (int i = 0; i < 40 && !eyes[0].EyeIsOpen(); i++)
            {
                Harness.Keys("wait 1");
            }
            Assert.True(eyes[1].gameObject.activeSelf);
            // Damaging both eyes makes the boss drop its power-up. The next hyperdrive destroys
            // the boss and adds 75 to the base score.
            eyes[0].DamageEye();
            eyes[1].DamageEye();
            Assert.Contains(Object.FindObjectsOfType<Powerup>(), p => p.name == "BossPowerup(Clone)");
            int score = ScoreManager.instance.GetBaseScore();
            Collect(6);
            Assert.True(boss == null);
            Assert.Equal(score + 75, (int)ScoreManager.instance.GetBaseScore());
            Assert.Equal(1, (int)Stats.instance.statBosses);
        }

        [Fact]
        public void ShotDropperDropsAShieldThatTakesOneHitThenExpires()
        {
            Game();
            Harness.Keys("press Space");
            // A dropper six units up, killed at once, leaves a ShieldPowerup that is only checked
            // for. A second one dropped just above the ship is the one collected.
            Drop("ShieldDropper", 6f).GetComponent<Enemy>().ForceKillEnemy(false);
            Harness.Keys("wait 0.1");
            Assert.Contains(Object.FindObjectsOfType<Powerup>(), p => p.name == "ShieldPowerup(Clone)");
            Drop("ShieldPowerup", 0.5f);
            Harness.Keys("wait 0.1");
            PlayerShield shield = Object.FindObjectOfType<PlayerShield>();
            Assert.True(shield.enabled);
            Assert.Contains("GameplayText/Shield: \"SHIELD!\"", Harness.Screen());
            // An alien on the ship: the shield takes the hit and the ship lives. 2.1 s later the
            // shield is off.
            Alien(Ship().transform.position.x, ShipY);
            Harness.Keys("wait 0.1");
            Assert.Contains("ShieldHit: \"SHIELD HIT!\"", Harness.Screen());
            Assert.False(GameController.instance.GetPlayerIsDead());
            Harness.Keys("wait 2.1");
            Assert.False(shield.enabled);
            // A dropper made below the ship counts one missed shield within 0.1 s.
            Drop("ShieldDropper", -2f);
            Harness.Keys("wait 0.1");
            Assert.Equal(1, (int)Stats.instance.statShieldsMissed);
        }

        [Fact]
        public void DeathShowsFinalScoreAndSavesTheNewHighScoreAndStats()
        {
            Options options = Game();
            Harness.Keys("press Space");
            // 104 base points, then a hyperdrive to sector 2 with multiplier 1.125: 104 × 1.125 =
            // 117, the final score shown and saved below.
            ScoreManager.instance.AddScore(104);
            Collect(6);
            Harness.Keys("wait 2");
            Alien(Ship().transform.position.x, ShipY);
            Harness.Keys("wait 0.1");
            // The camera line, second on the screen, must show this background colour right after
            // the hit.
            Assert.StartsWith("camera: background #FF004D", Harness.Screen().Split('\n')[1]);
            Assert.DoesNotContain("MusicMain", Harness.Screen());
            Harness.Keys("wait 1.4", "press Return", "wait 0.1");
            string screen = Harness.Screen();
            Assert.Contains("FinalScore: \"117\"", screen);
            Assert.Contains("SectorBonus: \"SECTOR 2 BONUS\"", screen);
            // The new 117 lands third in the table (index 2) under the player's name, and the
            // tenth row still shows 1.
            Assert.Equal(NameManager.instance.GetName(), (string)LocalHighScores.instance.localHighScores[2].Name);
            Assert.Contains("HighScores/Score9: \"1\"", screen);
            // Retry starts selected, so Return on this screen retries, which the escape test
            // relies on.
            Assert.Contains("selected: Canvas/GameOver/Buttons/Retry", screen);
            Assert.Contains("Buttons/Share/Label: \"SHARE\"", screen);
            Assert.Contains("TblValue3\t117", Harness.Prefs(options));
            Assert.Contains("StatDeaths\t1", Harness.Prefs(options));
            // 15 more seconds on the game-over screen must neither count a missed shield nor run
            // any pool dry.
            Harness.Keys("wait 15");
            Assert.Equal(0, (int)Stats.instance.statShieldsMissed);
            Assert.DoesNotContain("pool was empty", Harness.Log.ToString());
        }

        [Fact]
        public void ABulletSpentOnOneOfTwoAliensIsNotSpentAgain()
        {
            Game();
            Harness.Keys("press Space", "wait 0.1");
            Alien(0f, 2f);
            Alien(0f, 2f);
            // Two aliens at one spot and one bullet spawned onto them must give exactly one kill.
            ObjectPooler.reference.SpawnObjectFromPool(PoolObjectType.Bullet1, new Vector3(0f, 2f, 0f));
            Harness.Keys("wait 0.1");
            Assert.Equal(1, (int)Stats.instance.statKills);
            Assert.DoesNotContain("already", Harness.Log.ToString());
        }

        [Theory]
        [InlineData(GameMode.CoinGrab, PoolObjectType.AlienCoinGrab)]
        [InlineData(GameMode.Onslaught, PoolObjectType.AlienOnslaught)]
        public void GameModesPlayTheirOwnRules(GameMode mode, PoolObjectType alien)
        {
            Game(new Options { Mode = mode });
            // Three seconds let the mode's own alien spawn. The start press fires a bullet in
            // Onslaught but not in CoinGrab.
            Harness.Keys("press Space", "wait 3");
            Assert.Equal(alien, Object.FindObjectOfType<Enemy>().GetPoolObjectType());
            Assert.Equal(mode == GameMode.CoinGrab ? 0 : 1, (int)Stats.instance.statBullets);
            Collect(1);
            // A power-up is worth 1 base point in CoinGrab and none in Onslaught.
            Assert.Equal(mode == GameMode.CoinGrab ? 1 : 0, (int)ScoreManager.instance.GetBaseScore());
        }

        [Fact]
        public void EscapeAtThePromptGoesToTheTitleAndRetryReplays()
        {
            Game();
            Harness.Keys("press Escape", "wait 1");
            Assert.Equal("Title", Engine.ActiveScene);
            Harness.Keys("wait 3", "press Return", "wait 1", "press Space", "wait 0.3");
            Alien(Ship().transform.position.x, ShipY);
            // Dead after the alien. Three seconds later Return acts on the selected Retry and the
            // prompt shows again.
            Harness.Keys("wait 3", "press Return", "wait 1");
            Assert.Equal("Game", Engine.ActiveScene);
            Assert.Contains("PRESS SPACE TO START", Harness.Screen());
        }

        [Fact]
        public void ShareSavesAScreenshotUnderTheDataFolder()
        {
            Options options = Game();
            Harness.Keys("press Space", "wait 0.3");
            Alien(Ship().transform.position.x, ShipY);
            // Two RightArrow presses move the selection forward in creation order from Retry to
            // Share, and Return submits it.
            Harness.Keys("wait 3", "press RightArrow", "press RightArrow", "press Return", "wait 0.1");
            // The expected name joins a fixed prefix, the lower-cased player name and a count of
            // 1.
            string file = "sns_screenshot_0_" + NameManager.instance.GetName().ToLower() + "_1.png";
            Assert.True(File.Exists(Path.Combine(options.Data, "Screenshots", file)));
            // Retry's label is off the screen straight after sharing and back 0.6 s later.
            Assert.DoesNotContain("Retry/Label", Harness.Screen());
            Harness.Keys("wait 0.6");
            Assert.Contains("Retry/Label", Harness.Screen());
        }

        [Fact]
        public void MusicFollowsThePlayAndTheSettingAndAliensAtTheBottomShakeTheCamera()
        {
            Options options = Game();
            Assert.DoesNotContain("MusicMain", Harness.Screen());
            Harness.Keys("press Space", "wait 0.5");
            Assert.Contains("Jukebox/MusicMain: MainMusic", Harness.Screen());
            // At -2.9, above ShipY and on the far side from the ship, it is low enough to shake
            // the camera without touching the ship.
            Alien(Ship().transform.position.x > 0f ? -3f : 3f, -2.9f);
            bool shaken = false;
            for (int i = 0; i < 30; i++)
            {
                Harness.Keys("wait 0.05");
                // 30 samples over 1.5 s. Any non-zero camera x counts as a shake.
                shaken |= Camera.main.transform.position.x != 0f;
            }
            Assert.True(shaken);
            Preferences.instance.SetJukeboxSetting(0);
            App.SavePlayerPrefs();
            // Rebooting on the same data folder reads back the saved jukebox setting of 0, so no
            // jukebox audio plays.
            Game(null, options.Data);
            Harness.Keys("press Space", "wait 1");
            Assert.DoesNotContain("audio Jukebox", Harness.Screen());
            // A boss fades the music out over 2 s; a hyperdrive straight away fades it back in for the next sector.
            Game(new Options { Mode = GameMode.Onslaught, GodMode = true });
            Harness.Keys("press Space");
            // Three rounds of 2 s and a hyperdrive reach sector 4, where the boss is present after
            // 1.1 s more.
            for (int i = 0; i < 3; i++)
            {
                Harness.Keys("wait 2");
                Collect(6);
            }
            Harness.Keys("wait 1.1");
            Assert.NotNull(Object.FindObjectOfType<Boss>());
            // This hyperdrive comes straight after the boss arrives. Three seconds later the main
            // music is back at full volume.
            Collect(6);
            Harness.Keys("wait 3");
            Assert.Contains("audio Jukebox/MusicMain: MainMusic volume 1.00", Harness.Screen());
        }

        [Fact]
        public void SpawnDelayShortensByKillsAndPowerupsMoreSlowlyWhenShortAndRestartsHigherEachSector()
        {
            Game();
            EnemySpawner spawner = EnemySpawner.instance;
            for (int i = 0; i < 10; i++)
            {
                GameController.instance.KilledEnemy(1);
            }
            // Ten kills take the delay to 0.9. The last argument makes xUnit round both values to
            // that many decimal places before comparing.
            Assert.Equal(0.9f, Field<float>(spawner, "delayBetweenEnemies"), 3);
            for (int i = 0; i < 5; i++)
            {
                spawner.CollectedPowerup();
            }
            // Five power-ups bring the delay to 0.469, and the step it shrinks by falls to 0.0422
            // as it gets short.
            Assert.Equal(0.469f, Field<float>(spawner, "delayBetweenEnemies"), 3);
            Assert.Equal(0.0422f, Field<float>(spawner, "currentDelayReduction"), 4);
            // A new sector sets the delay back up to 0.825 and the step to 0.1.
            spawner.IncreaseSpawnRateMajor();
            Assert.Equal(0.825f, Field<float>(spawner, "delayBetweenEnemies"), 3);
            Assert.Equal(0.1f, Field<float>(spawner, "currentDelayReduction"), 4);
        }

        [Fact]
        public void FinalScoreAppliesTheMultiplierAndATieRanksBelowTheOlderScore()
        {
            Game();
            Harness.Keys("press Space");
            Collect(6);
            Harness.Keys("wait 2");
            Collect(6);
            Harness.Keys("wait 2");
            // Sets the base to exactly 70 whatever was scored before. 70 × 1.25 = 87.5, which is
            // reported as 88.
            ScoreManager.instance.AddScore(70 - ScoreManager.instance.GetBaseScore());
            Assert.Equal(1.25f, (float)ScoreManager.instance.GetMultiplier());
            Assert.Equal(88, (int)ScoreManager.instance.GetFinalScore());
            Alien(Ship().transform.position.x, ShipY);
            Harness.Keys("wait 3.5");
            // The new 88 sits at index 4, below the older entry at index 3.
            Assert.Equal("#ORBIT", (string)LocalHighScores.instance.localHighScores[3].Name);
            Assert.Equal(NameManager.instance.GetName(), (string)LocalHighScores.instance.localHighScores[4].Name);
            // The game-over screen shows the base and the bonus percent: 70 + 25%.
            Assert.Contains("Multiplier: \"70 + 25%\"", Harness.Screen());
        }

        [Fact]
        public void NamesAreRerolledUntilTheirLengthFitsAndTheyAreClean()
        {
            Game();
            NameManager names = NameManager.instance;
            // Part A is too long for any name, so names are rerolled until one without it fits: BO
            // + O.
            names.Set("namePartsA", Build.Asset<RandomNamePart>("A", "nameParts", new[] { "TOOLONGPART" }),
                "namePartsB", Build.Asset<RandomNamePart>("B", "nameParts", new[] { "BO" }), "namePartsC", Build.Asset<RandomNamePart>("C", "nameParts", new[] { "O" }));
            names.GenerateRandomName();
            Assert.Equal("BOO", names.GetName());
            // With no chance of part A, AS + S gives a name the filter rejects, so each of the ten
            // draws must end as BO + S.
            names.Set("namePartsB", Build.Asset<RandomNamePart>("B", "nameParts", new[] { "AS", "BO" }),
                "namePartsC", Build.Asset<RandomNamePart>("C", "nameParts", new[] { "S" }), "chanceOfNamePartA", 0f);
            for (int i = 0; i < 10; i++)
            {
                names.GenerateRandomName();
                Assert.Equal("BOS", names.GetName());
            }
            Assert.Contains("is bad length", Harness.Log.ToString());
            Assert.Contains("ASS is offensive", Harness.Log.ToString());
        }
    }
}
