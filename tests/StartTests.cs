// Jobs 1 and 2: boot through the Start scene, and saved data lasting between runs.
using CodeStage.AntiCheat.ObscuredTypes;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void BootSetsUpEverythingThenAsksForTitle()
        {
            // Boots straight into the Start scene. Half a second in, the defaults are expected to
            // be in place: volume setting 2, ten local high scores topped by 990, zero kills, and
            // an anti-cheat instance. The PC platform config should be logged, and the status text
            // should still read INITIALISING.
            Harness.Boot(new Options { Scene = "Start" });
            Harness.Keys("wait 0.5");
            Assert.Equal(2, Preferences.instance.GetVolumeSetting());
            Assert.Equal(10, LocalHighScores.instance.localHighScores.Count);
            Assert.Equal(990, (int)LocalHighScores.instance.localHighScores[0].Score);
            Assert.Equal(0, (int)Stats.instance.statKills);
            Assert.NotNull(AntiCheat.instance);
            Assert.Contains("Platform config: PlatformConfig_PC", Harness.Log.ToString());
            Assert.Contains("StatusText: \"INITIALISING...\"", Harness.Screen());
            // One more second (1.5 s in all) is expected to be enough for Start to request the
            // Title scene, with no scene-load failure in the log.
            Harness.Keys("wait 1");
            Assert.Contains("Loading scene Title", Harness.Log.ToString());
            Assert.DoesNotContain("couldn't be loaded", Harness.Log.ToString());
        }

        [Fact]
        public void MigrationDeletesOldKeysOnceAndStoresTheVersion()
        {
            Options first = Harness.Boot();
            // The first run's App is destroyed so that the old keys written next are the only
            // change the second boot sees from the shared data.
            Object.Destroy(App.instance.gameObject);
            PlayerPrefs.SetString("PrefInputQuitKey", "Q");
            PlayerPrefs.SetString("PrefInputQuitJoystick", "JoystickButton3");
            ObscuredPrefs.SetInt("UnreportedScoreKills", 5);
            // A stored version of 1.0 marks the data as old, so the reboot deletes the three old
            // keys and writes 1.2 back.
            ObscuredPrefs.SetFloat("LastSavedVersionNumber", 1.0f);
            PlayerPrefs.Save();
            Harness.Boot(data: first.Data);
            Assert.Contains("Deleted PlayerPrefs key: PrefInputQuitKey", Harness.Log.ToString());
            Assert.Contains("Deleted PlayerPrefs key: PrefInputQuitJoystick", Harness.Log.ToString());
            Assert.Contains("Deleted ObscuredPrefs key: UnreportedScoreKills", Harness.Log.ToString());
            Assert.Equal(1.2f, ObscuredPrefs.GetFloat("LastSavedVersionNumber", 0f));
            // The old quit key is written again after migration. With 1.2 now stored, the third
            // boot must delete nothing and leave "Q" in place.
            PlayerPrefs.SetString("PrefInputQuitKey", "Q");
            PlayerPrefs.Save();
            Harness.Boot(data: first.Data);
            Assert.DoesNotContain("Deleted", Harness.Log.ToString());
            Assert.Equal("Q", PlayerPrefs.GetString("PrefInputQuitKey"));
        }

        [Fact]
        public void SavedValuesAreReadBackAfterARestart()
        {
            Options first = Harness.Boot();
            // Volume 1, 42 kills and an ACE score at index 0 each go through their own save call.
            // The asserts after the reboot pass only if every value was stored and read back.
            Preferences.instance.SetVolumeSetting(1);
            Stats.instance.statKills = 42;
            Stats.instance.SaveAllStats();
            LocalHighScores.instance.AddNewScoreAtIndex(0, 5000, "ACE");
            LocalHighScores.instance.PushScoresToSaveData();
            Harness.Boot(data: first.Data);
            Assert.Equal(1, Preferences.instance.GetVolumeSetting());
            Assert.Equal(42, (int)Stats.instance.statKills);
            Assert.Equal("ACE", (string)LocalHighScores.instance.localHighScores[0].Name);
        }
    }
}
