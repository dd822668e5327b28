/*
 * The host's part: the Start scene, built in code. App with its sibling managers (kept across
 * scenes), the status text, the border artwork and the screen wipe. App is made first, since the
 * others read App.instance in Awake. Also the prefabs App spawns by platform and option: anti-cheat
 * (its detectors' events mark its AntiCheat), the arcade credits display (Arcade) and the GIF
 * capture canvas (--gif-capture).
 */
using CodeStage.AntiCheat.Detectors;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class StartScene
    {
        public static void Build()
        {
            Assets a = Scenes.Assets;
            Options o = Scenes.Options;

            GameObject appObject = Host.Build.Obj("App");
            App app = appObject.Add<App>();
            appObject.Add<Preferences>();
            appObject.Add<LocalHighScores>();
            appObject.Add<Stats>();
            appObject.Add<ColourManager>().Set("colourPalettesStandard", a.Palettes, "colourPalettesSwitch", a.Palettes);
            appObject.Add<FullScreenTracker>();
            appObject.Add<DontDestroyOnLoad>();

            GameObject antiCheat = Host.Build.Prefab("AntiCheat");
            AntiCheat guard = antiCheat.Add<AntiCheat>();
            antiCheat.Add<InjectionDetector>().detectionEvent.AddListener(guard.FiddlingWithInjection);
            antiCheat.Add<SpeedHackDetector>().detectionEvent.AddListener(guard.FiddlingWithSpeedHack);
            antiCheat.Add<ObscuredCheatingDetector>().detectionEvent.AddListener(guard.FiddlingWithObscuredCheating);
            antiCheat.Add<DontDestroyOnLoad>();

            app.Set("appConfig", a.AppConfig, "arcadeConfig", a.ArcadeConfig,
                "platformConfig_PC", a.PlatformPC, "platformConfig_PC_Linux", a.PlatformLinux,
                "platformConfig_NintendoSwitch", a.PlatformSwitch, "platformConfig_Android", a.PlatformAndroid,
                "gameMode", o.Mode, "godMode", o.GodMode, "gifCaptureMode", o.GifCapture,
                "hideArtworkInGifCaptureMode", true, "hideWeaponBarInGifCaptureMode", true,
                "antiCheatPrefab", antiCheat.GetComponent<AntiCheat>(), "lockedIcon", TitleScene.Sprite("Locked"),
                "arcadeCreditsPrefab", ArcadeCreditsDisplayPrefab(), "gifCaptureCanvas", GifCaptureCanvasPrefab());
            app.showTitleScreenWipe = true;

            GameObject camera = Host.Build.Obj("Main Camera");
            camera.tag = "MainCamera";
            camera.Add<Camera>();

            GameObject canvas = Host.Build.Obj("Canvas", null, true);
            canvas.Add<Canvas>();
            GameObject status = Host.Build.Obj("StatusText", canvas.transform, true);
            status.Add<Text>();
            Localize localize = status.Add<Localize>();
            localize.Term = "SYS_Initialising";
            status.Add<StartScreenStatusText>().Set("cLocalize", localize);

            GameObject border = Host.Build.Obj("BorderArtwork", null, true);
            border.Add<Canvas>();
            border.Add<DontDestroyOnLoad>();
            GameObject artworkParent = Host.Build.Obj("Artwork", border.transform, true);
            GameObject full = TitleScene.Off(TitleScene.Image(artworkParent.transform, "ArtworkFull").gameObject);
            GameObject simple = TitleScene.Image(artworkParent.transform, "ArtworkSimple").gameObject;
            GameObject special = TitleScene.Off(TitleScene.Image(border.transform, "SpecialEventBanner").gameObject);
            border.Add<BorderArtworkManager>().Set("artworkFull", full, "artworkSimple", simple, "artworkParent", artworkParent,
                "showSpecialEventObjectsInEventBuild", true, "specialEventObjects", new[] { special });

            GameObject wipe = Host.Build.Obj("ScreenWipe", null, true);
            wipe.Add<Canvas>();
            wipe.Add<DontDestroyOnLoad>();
            wipe.Add<ScreenWipe>().Set("cAnimator", wipe.Add<Animator>());
        }

        /// <summary>
        /// The arcade cabinet's credits corner, kept across scenes: the count (or FREE PLAY), the
        /// CREDITS label shown outside free play, a free-play marker, the consolation-credit note and
        /// the staff text for the operator's keys. MuteAttractMode rides along, as it lives as long.
        /// </summary>
        static ArcadeCreditsDisplay ArcadeCreditsDisplayPrefab()
        {
            GameObject display = Host.Build.Prefab("ArcadeCreditsDisplay", true);
            display.Add<Canvas>();
            display.Add<DontDestroyOnLoad>();
            display.Add<MuteAttractMode>();
            Text credits = TitleScene.Text(display.transform, "CreditsText", null);
            GameObject freePlayOff = TitleScene.Text(display.transform, "CreditsLabel", "ARCADE_Credits").gameObject;
            GameObject freePlayOn = Host.Build.Obj("FreePlayIcon", display.transform, true);
            freePlayOn.Add<Image>();
            freePlayOn.SetActive(false);
            GameObject consolation = TitleScene.Text(display.transform, "ConsolationCreditText", "ARCADE_ConsolationCredit").gameObject;
            consolation.SetActive(false);
            GameObject staff = Host.Build.Obj("StaffControls", display.transform, true);
            staff.Add<Image>();
            Text staffText = TitleScene.Text(staff.transform, "StaffControlsText", null);
            return display.Add<ArcadeCreditsDisplay>().Set("creditsText", credits, "cAnimator", display.Add<Animator>(),
                "freePlayOn", freePlayOn, "freePlayOff", freePlayOff, "consolationCreditText", consolation,
                "staffControlsParent", staff, "staffControlsText", staffText);
        }

        /// <summary>The overlay canvas App spawns in GIF capture mode, kept across scenes.</summary>
        static Canvas GifCaptureCanvasPrefab()
        {
            GameObject canvas = Host.Build.Prefab("GifCaptureCanvas", true);
            canvas.Add<DontDestroyOnLoad>();
            TitleScene.Image(canvas.transform, "CaptureFrame");
            return canvas.Add<Canvas>();
        }
    }
}
