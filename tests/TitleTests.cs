// Jobs 3 to 15: the Title scene, its title sequence and every menu page, driven by keys.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class TitleTests
    {
        /// <summary>
        /// Path of the menu pages under the rotated canvas. Selected-button lines on screen are
        /// matched as Canvas/TATEModeAdjuster(Clone)/ plus this prefix plus page/button.
        /// </summary>
        const string Menu = "Window/Menu/";

        /// <summary>
        /// Boots with the given options and saved data, then waits three seconds so the Title menu
        /// is up before keys arrive. The options are returned so a test can read their prefs or
        /// reboot from their Data.
        /// </summary>
        static Options Title(Options options = null, string data = null)
        {
            options = Harness.Boot(options, data);
            Harness.Keys("wait 3");
            return options;
        }

        /// <summary>
        /// Looks a button up by GameObject name among active ButtonObjects. First throws when none
        /// matches, which fails the test.
        /// </summary>
        static ButtonObject Button(string name)
        {
            return Object.FindObjectsOfType<ButtonObject>().First(b => b.name == name);
        }

        [Fact]
        public void StartingFromTitleLoadsStartFirst()
        {
            // Starting in Title is expected to hand over to Start first, with App already alive at
            // 0.1 s, and to reach Title again within a further second.
            Harness.Boot(new Options { Scene = "Title" });
            Harness.Keys("wait 0.1");
            Assert.Equal("Start", Engine.ActiveScene);
            Assert.NotNull(App.instance);
            Harness.Keys("wait 1");
            Assert.Equal("Title", Engine.ActiveScene);
        }

        [Fact]
        public void TitleSequenceShowsScoresMusicMenuAndADemoShip()
        {
            Harness.Boot();
            Harness.Keys("wait 0.5");
            // The score of 500 is inserted at index 3 after half a second, before the sequence
            // shows scores. At 3 s it appears as the player's best. Three seconds later the panel
            // has moved on to the top score 990 while a demo ship fires, and that demo play must
            // add no switches to the stats.
            LocalHighScores.instance.AddNewScoreAtIndex(3, 500, "ME");
            Harness.Keys("wait 2.5");
            string screen = Harness.Screen();
            Assert.Contains("HighScore/Name: \"MY BEST SCORE\"", screen);
            Assert.Contains("HighScore/Number: \"500\"", screen);
            Assert.Contains("audio Jukebox/MusicMain: TitleMusic", screen);
            Assert.Contains("selected: Canvas/TATEModeAdjuster(Clone)/" + Menu + "Main/Play", screen);
            Harness.Keys("wait 3");
            Assert.Contains("HighScore/Number: \"990\"", Harness.Screen());
            Assert.True(Object.FindObjectOfType<PlayerDemo>().enabled);
            Assert.Contains(Object.FindObjectsOfType<PlayerBullet>(), b => b.gameObject.activeInHierarchy);
            Assert.Equal(0, (int)Stats.instance.statSwitches);
        }

        [Fact]
        public void KeysMoveBetweenButtonsAndChangePages()
        {
            Title();
            // One DownArrow moves the selection from Play to Options, plays the MenuMove one-shot
            // and shows that button's hint. Return opens the Options page with Volume selected,
            // and Escape goes back to the main menu.
            Harness.Keys("press DownArrow");
            string screen = Harness.Screen();
            Assert.Contains("selected: Canvas/TATEModeAdjuster(Clone)/" + Menu + "Main/Options", screen);
            Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.lastOneShot != null && s.lastOneShot.name == "MenuMove");
            Assert.Contains("Change how the game", Harness.Screen());
            Harness.Keys("press Return", "wait 0.5");
            screen = Harness.Screen();
            Assert.Contains("Menu/Header: \"OPTIONS\"", screen);
            Assert.Contains("selected: Canvas/TATEModeAdjuster(Clone)/" + Menu + "Options/Volume", screen);
            Harness.Keys("press Escape", "wait 0.5");
            Assert.Contains("Menu/Header: \"MAIN MENU\"", Harness.Screen());
        }

        [Fact]
        public void SettingsCycleSaveAndTurnTheScreen()
        {
            Options options = Title();
            // Return on Volume takes the default 2 straight to 0, shown by the mute icon.
            Harness.Keys("press DownArrow", "press Return", "wait 0.5", "press Return");
            Assert.Equal(0, Preferences.instance.GetVolumeSetting());
            Assert.Equal("VolumeMute", Button("Volume").icon.sprite.name);
            // Each DownArrow then Return acts on the next option: music off removes the jukebox
            // from the screen, and the next one leaves full screen.
            Harness.Keys("press DownArrow", "press Return");
            Assert.DoesNotContain("audio Jukebox", Harness.Screen());
            Harness.Keys("press DownArrow", "press Return");
            Assert.False(Screen.fullScreen);
            // Full screen set from outside the menu must reach the stored preference within 0.1 s.
            Screen.fullScreen = true;
            Harness.Keys("wait 0.1");
            Assert.True(Preferences.instance.GetFullScreenSetting());
            // One press on the TATE button shows the upside-down icon and rotates the view 90
            // degrees. It also swaps the camera shake amount to (0.5, 1, 0) and maps the
            // horizontal UI axis to Vertical. F10 then F11 leave the rotation at -90, saved as
            // PrefTATE 2.
            Harness.Keys("press DownArrow", "press Return");
            Assert.Equal("TATEUpsideDown", Button("TATE").icon.sprite.name);
            Assert.Contains("rotation z 90", Harness.Screen());
            Assert.Equal(new Vector3(0.5f, 1f, 0f), Camera.main.GetComponent<Thinksquirrel.Utilities.CameraShake>().shakeAmount);
            Assert.Equal("Vertical", Object.FindObjectOfType<UnityEngine.EventSystems.StandaloneInputModule>().horizontalAxis);
            Harness.Keys("press F10", "press F11");
            Assert.Contains("rotation z -90", Harness.Screen());
            // Prefs lines are matched as name, tab, value.
            string prefs = Harness.Prefs(options);
            Assert.Contains("PrefVolume\t0", prefs);
            Assert.Contains("PrefMusic\t0", prefs);
            Assert.Contains("PrefTATE\t2", prefs);
            Assert.Contains("PrefBorderArt\t0", prefs);

            // On the mobile store platform the third option down on the Options page is expected
            // to store PrefAutoRotation 0 after one press.
            options = Title(new Options { Platform = Platform.MobileStore });
            Harness.Keys("press DownArrow", "press Return", "wait 0.5", "press DownArrow", "press DownArrow", "press Return");
            Assert.Contains("PrefAutoRotation\t0", Harness.Prefs(options));
        }

        [Fact]
        public void LanguageButtonsRelocaliseTextsAndRelayTheirBoxes()
        {
            Options options = Title();
            // The fourth main button opens the language page, and its second entry switches to
            // Japanese, with the header redrawn at font size 10. The entry after it asks for ru,
            // which is refused with a logged error, and Escape shows the main menu still in
            // Japanese.
            Harness.Keys("press DownArrow", "press DownArrow", "press DownArrow", "press Return", "wait 0.5", "press DownArrow", "press Return");
            Assert.Contains("Menu/Header: \"言語\"", Harness.Screen());
            Assert.Equal(10, Object.FindObjectsOfType<UnityEngine.UI.Text>().First(t => t.name == "Header").fontSize);
            Harness.Keys("press DownArrow", "press Return");
            Assert.Contains("Error: Language not supported: ru", Harness.Log.ToString());
            Harness.Keys("press Escape", "wait 0.5");
            Assert.Contains("Menu/Header: \"メインメニュー\"", Harness.Screen());
            // After reloading Title directly, no menu hint is on screen. Rebooting from the saved
            // Data then shows Play in Japanese, so the language choice outlived the restart.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
            Harness.Keys("wait 3");
            Assert.DoesNotContain("Menu/Hint", Harness.Screen());
            Harness.Prefs(options);
            Title(null, options.Data);
            Assert.Contains("Main/Play/Label: \"プレイ\"", Harness.Screen());
        }

        [Fact]
        public void PalettesUnlockBySectorAndPresetsTakeThePaletteName()
        {
            Options options = Harness.Boot();
            Harness.Keys("wait 0.5");
            // Sector 2 is set before the Title menu is reached. With it, Palette2 shows its name
            // "Sunset" while Palette3 still shows the locked "SECTOR 3" text, and the presets list
            // ends at Preset2.
            Stats.instance.statSector = 2;
            Harness.Keys("wait 2.5", "press DownArrow", "press DownArrow", "press Return", "wait 0.5");
            string screen = Harness.Screen();
            Assert.Contains("Colours/Palette2/Label: \"Sunset\"", screen);
            Assert.Contains("Colours/Palette3/Label: \"??? - SECTOR 3\"", screen);
            Harness.Keys("press DownArrow", "press Return", "press DownArrow", "press DownArrow", "press Return", "wait 0.5");
            screen = Harness.Screen();
            Assert.Contains("Presets/Preset2/Label: \"Gameboy 3\"", screen);
            Assert.DoesNotContain("Presets/Preset3", screen);
            // The popup numbers palettes from one, so index 2 shows as "3: Sunset". A second F8
            // moves the popup to 4, yet the stored ColourPalette is expected to be 2.
            Harness.Keys("press F8");
            Assert.Contains("PalettePopup/PaletteName: \"3: Sunset\"", Harness.Screen());
            Harness.Keys("press F8");
            Assert.Contains("PalettePopup/PaletteName: \"4: ", Harness.Screen());
            Assert.Contains("ColourPalette\t2", Harness.Prefs(options));
        }

        [Fact]
        public void CustomShipColourTakenFromTheBackgroundSwapsThem()
        {
            Options options = Title();
            // Goes to the colours page, then into the ship colour choice, and picks the colour the
            // background is using. The two swap: the background turns #FFFFFF and the ship
            // #1D2B53, stored as ship index 2 and background index 0.
            Harness.Keys("press DownArrow", "press DownArrow", "press Return", "wait 0.5", "press DownArrow", "press DownArrow", "press Return", "wait 0.5",
                "press Return", "wait 0.5", "press DownArrow", "press DownArrow", "press Return");
            Assert.Contains("camera: background #FFFFFF", Harness.Screen());
            Assert.Equal("#1D2B53", Object.FindObjectOfType<Player>().GetComponent<SpriteRenderer>().color.ToString());
            string prefs = Harness.Prefs(options);
            Assert.Contains("ColourIndexShip\t2", prefs);
            Assert.Contains("ColourIndexBackground\t0", prefs);
            // A palette change while nothing is selected (a click elsewhere clears it) gives focus back to the first colour.
            Stats.instance.statSector = 2;
            EventSystem.current.SetSelectedGameObject(null);
            Harness.Keys("press F8");
            // The null-conditional keeps an empty selection from throwing, so the test fails on
            // the compared name instead.
            Assert.Equal("Colour0", EventSystem.current.currentSelectedGameObject?.name);
        }

        [Fact]
        public void QuitKeyRemappedToANewKeyIsSavedAndUsed()
        {
            Options options = Title();
            // The sixth Options entry waits for a key, and Q is bound. After 1.2 s Escape still
            // steps back to Options, and Q then acts as the quit key, returning to the main menu
            // and saved as PrefInputQuitKey.
            Harness.Keys("press DownArrow", "press Return", "wait 0.5", "press DownArrow", "press DownArrow", "press DownArrow",
                "press DownArrow", "press DownArrow", "press Return", "wait 0.5", "press Q");
            Assert.Contains("QuitKey/Label: \"QUIT KEY: Q\"", Harness.Screen());
            Harness.Keys("wait 1.2", "press Escape", "wait 0.5");
            Assert.Contains("Menu/Header: \"OPTIONS\"", Harness.Screen());
            Harness.Keys("press Q", "wait 0.5");
            Assert.Contains("Menu/Header: \"MAIN MENU\"", Harness.Screen());
            Assert.Contains("PrefInputQuitKey\tQ", Harness.Prefs(options));
        }

        [Fact]
        public void ResetColoursThenDeleteAllDataBackToStartWithDefaults()
        {
            Options options = Title();
            // The language is forced to Japanese before anything else. F6 followed by the first
            // Options entry stores ship colour index 1, which the reset further down must bring
            // back to 0.
            I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
            Harness.Keys("press F6", "press DownArrow", "press Return", "wait 0.5", "press Return");
            Assert.Contains("ColourIndexShip\t1", Harness.Prefs(options));
            for (int i = 0; i < 7; i++)
            {
                Harness.Keys("press DownArrow");
            }
            // Seven rows below that sits the colour reset. It logs its message, leaves input
            // enabled and restores ship index 0.
            Harness.Keys("press Return");
            Assert.Contains("RESETTING COLOURS...", Harness.Log.ToString());
            Assert.True(InputManager.allowInput);
            Assert.Contains("ColourIndexShip\t0", Harness.Prefs(options));
            // The entry just above deletes all data. Within 0.2 s the game is back in Start with
            // volume 2 and no PrefVolume stored, and a reboot shows English PLAY, so the Japanese
            // choice was wiped too.
            Harness.Keys("press UpArrow", "press Return", "wait 0.2");
            Assert.Equal("Start", Engine.ActiveScene);
            Assert.Equal(2, Preferences.instance.GetVolumeSetting());
            Assert.DoesNotContain("PrefVolume", Harness.Prefs(options));
            Title(null, options.Data);
            Assert.Contains("Main/Play/Label: \"PLAY\"", Harness.Screen());
        }

        [Fact]
        public void StatisticsPageShowsTheStatsWithAccuracy()
        {
            Harness.Boot();
            Harness.Keys("wait 0.5");
            // Stats are set before the menu opens. Accuracy is hits over shots: (10 − 4) / 10 =
            // 60%, shown fourth after kills 3 and two zeros.
            Stats.instance.statKills = 3;
            Stats.instance.statBullets = 10;
            Stats.instance.statBulletsMissed = 4;
            Harness.Keys("wait 2.5", "press DownArrow", "press DownArrow", "press DownArrow", "press DownArrow", "press Return", "wait 0.5");
            Assert.Contains("Stats/Values: \"3\\n0\\n0\\n60%\\n0", Harness.Screen());
        }

        [Fact]
        public void WebPageOpensAndQuitEndsTheRun()
        {
            Title();
            // Seven rows down is MORE GAMES, whose dialogue line appears after three seconds. It
            // is still shown after moving away and back for three seconds each.
            for (int i = 0; i < 7; i++)
            {
                Harness.Keys("press DownArrow");
            }
            Assert.Contains("MoreGames/Label: \"MORE GAMES\"", Harness.Screen());
            Harness.Keys("wait 3");
            Assert.Contains("Dialogue/Line: \"Find more games to play.", Harness.Screen());
            Harness.Keys("press DownArrow", "wait 3", "press UpArrow", "wait 3");
            Assert.Contains("Dialogue/Line: \"Find more games to play.", Harness.Screen());
            // Return then the lower dialogue choice are expected to open the web page and end the
            // run through Application.Quit.
            Harness.Keys("press Return", "press DownArrow", "press Return");
            Assert.Contains("OpenURL: https://www.studio.example/", Harness.Log.ToString());
            Assert.Contains("Application.Quit", Harness.Log.ToString());
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void BonusStaysLockedAndThePurchaseButtonAnswersUnpaid()
        {
            // On the mobile store platform, the seventh main button finds no purchaser on App. It
            // logs an error and stays on the main menu.
            Title(new Options { Platform = Platform.MobileStore });
            for (int i = 0; i < 6; i++)
            {
                Harness.Keys("press DownArrow");
            }
            Harness.Keys("press Return", "wait 0.5");
            Assert.Contains("Error: Purchaser script not found on App!", Harness.Log.ToString());
            Assert.Contains("Menu/Header: \"MAIN MENU\"", Harness.Screen());
        }

        [Fact]
        public void CreditsButtonTogglesItsText()
        {
            Title();
            // The sixth main button shows the credits text on one press and hides it on the next.
            for (int i = 0; i < 5; i++)
            {
                Harness.Keys("press DownArrow");
            }
            Harness.Keys("press Return");
            Assert.Contains("Menu/CreditsText: ", Harness.Screen());
            Harness.Keys("press Return");
            Assert.DoesNotContain("Menu/CreditsText: ", Harness.Screen());
        }
    }
}
