/*
 * The host's part: the project's ScriptableObject assets, made in code with working content
 * (what Unity keeps in .asset files): the app, arcade and platform configs, the colour palettes, and
 * the Game scene's game-mode settings, dialogue line lists and pilot name parts.
 */
using UnityEngine;

namespace Host
{
    public class Assets
    {
        public AppConfig AppConfig;
        public ArcadeConfig ArcadeConfig;
        public PlatformConfig PlatformPC;
        public PlatformConfig PlatformLinux;
        public PlatformConfig PlatformSwitch;
        public PlatformConfig PlatformAndroid;
        public ColourPaletteConfig[] Palettes;
        // Title scene: the menu buttons' highlight lines (by token, DL_BUTTON_*), the text box layout
        // for Japanese, Russian and Chinese, and the config of the plain NewButton.
        public DialogueLineConfig[] ButtonLines;
        public LanguageBasedTextOverrideConfig TextOverrideCJK;
        public ButtonConfig MoreGamesButton;
        // Game scene: the three game modes, the lines GameController picks at random (by token, with
        // the pilot's name and the sector filled in) and the name parts NameManager joins.
        public GameModeSettings ModeNormal;
        public GameModeSettings ModeCoinGrab;
        public GameModeSettings ModeOnslaught;
        public RandomDialogueLines Greetings;
        public RandomDialogueLines NextSector;
        public RandomDialogueLines GameOverGood;
        public RandomDialogueLines GameOverBad;
        public RandomDialogueLines GameOverGoodEvent;
        public RandomDialogueLines GameOverBadEvent;
        public RandomNamePart NamePartsA;
        public RandomNamePart NamePartsB;
        public RandomNamePart NamePartsC;

        public Assets(Options options)
        {
            AppConfig = Build.Asset<AppConfig>("AppConfig", "platform", options.Platform, "specialEventBuild", options.SpecialEvent,
                "showSpecialEventGameOverMessages", options.SpecialEventLines, "logPlayerStatsToFile", options.LogStats);
            ArcadeConfig = Build.Asset<ArcadeConfig>("ArcadeConfig");
            PlatformPC = Build.Asset<PlatformConfig>("PlatformConfig_PC", "invertDirectionsInTATEMode", true);
            PlatformLinux = Build.Asset<PlatformConfig>("PlatformConfig_PC_Linux", "invertDirectionsInTATEMode", true);
            PlatformSwitch = Build.Asset<PlatformConfig>("PlatformConfig_NintendoSwitch", "invertDirectionsInTATEMode", true);
            PlatformAndroid = Build.Asset<PlatformConfig>("PlatformConfig_Android");
            Palettes = new[]
            {
                Palette("Arcade", "#FFFFFF", "#000000", "#1D2B53", "#FF004D", "#FFEC27", "#29ADFF", "#00E436", "#FFA300", "#7E2553"),
                Palette("Gameboy", "#9BBC0F", "#0F380F", "#306230", "#8BAC0F", "#E0F8D0", "#88C070", "#346856", "#081820", "#C4F0C2"),
                Palette("Sunset", "#FFD3A5", "#2E1A47", "#5C2751", "#FF6F59", "#F9C80E", "#43BCCD", "#EA3546", "#662E9B", "#FFFFFF"),
                Palette("Ice", "#E8F1F2", "#0B1F3A", "#1B3B6F", "#A3CEF1", "#6096BA", "#274C77", "#FFFFFF", "#8B8C89", "#DDE6ED"),
            };
            string[] lines = { "Play", "Options", "Colours", "Stats", "Language", "Quit", "MoreGames" };
            ButtonLines = new DialogueLineConfig[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                DialogueLine line = new DialogueLine("", i == 5 ? Emotion.Sad : Emotion.Neutral);
                line.localisedToken = "DL_BUTTON_" + lines[i];
                ButtonLines[i] = Build.Asset<DialogueLineConfig>("DL_BUTTON_" + lines[i], "dialogueLine", line);
            }
            TextOverrideCJK = Build.Asset<LanguageBasedTextOverrideConfig>("LanguageBasedTextOverride_CJK", "setBestFit", true,
                "bestFitMin", 6, "bestFitMax", 12, "setBaseFontSize", true, "baseFontsize", 10, "lineSpacing", 0.8f, "topMargin", -2f);
            MoreGamesButton = Build.Asset<ButtonConfig>("ButtonConfig_MoreGames", "icon", new Sprite { name = "IconMoreGames" },
                "labelLocalisationID", "BUTTON_LABEL_MoreGames", "dialogueOnHighlight", ButtonLines[6]);

            ModeNormal = Build.Asset<GameModeSettings>("GameModeSettings_Normal", "poolObjectType", PoolObjectType.AlienNormal);
            ModeCoinGrab = Build.Asset<GameModeSettings>("GameModeSettings_CoinGrab", "poolObjectType", PoolObjectType.AlienCoinGrab,
                "startDelayBetweenEnemies", 1.2f, "powerupSpawnDelayMin", 2f, "powerupSpawnDelayMax", 3f, "shieldAppearanceSector", 0, "hyperdriveDuration", 2f);
            ModeOnslaught = Build.Asset<GameModeSettings>("GameModeSettings_Onslaught", "poolObjectType", PoolObjectType.AlienOnslaught,
                "startDelayBetweenEnemies", 0.6f, "startDelayReduction", 0.05f, "powerupSpawnDelayMin", 4f, "powerupSpawnDelayMax", 5f,
                "shieldAppearanceSector", 1, "hyperdriveDuration", 1f);
            Greetings = Lines("DL_GREETING_", Emotion.Neutral, Emotion.Neutral, Emotion.Surprised, Emotion.Neutral);
            NextSector = Lines("DL_NEXTSECTOR_", Emotion.Surprised, Emotion.Neutral, Emotion.Neutral, Emotion.Surprised);
            GameOverGood = Lines("DL_GAMEOVERGOOD_", Emotion.Surprised, Emotion.Surprised, Emotion.Neutral, Emotion.Neutral);
            GameOverBad = Lines("DL_GAMEOVERBAD_", Emotion.Sad, Emotion.Angry, Emotion.Angry, Emotion.Sad);
            GameOverGoodEvent = Lines("DL_GAMEOVERGOOD_EVENT_", Emotion.Surprised, Emotion.Neutral, Emotion.Surprised);
            GameOverBadEvent = Lines("DL_GAMEOVERBAD_EVENT_", Emotion.Neutral, Emotion.Neutral, Emotion.Sad);
            NamePartsA = Build.Asset<RandomNamePart>("NamePartsA", "nameParts", new[] { "ZA", "KO", "MI", "RU", "TE", "VO", "NE", "SA" });
            NamePartsB = Build.Asset<RandomNamePart>("NamePartsB", "nameParts", new[] { "BO", "RIK", "JET", "LUX", "DAN", "PIP", "MAR", "ZEN" });
            NamePartsC = Build.Asset<RandomNamePart>("NamePartsC", "nameParts", new[] { "O", "Y", "ER", "IX", "A", "ON", "KO" });
        }

        /// <summary>A list of dialogue lines, localised by token (the base and the line's index), one a given emotion.</summary>
        static RandomDialogueLines Lines(string tokenBase, params Emotion[] emotions)
        {
            DialogueLine[] lines = new DialogueLine[emotions.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = new DialogueLine("", emotions[i]);
            }
            RandomDialogueLines list = Build.Asset<RandomDialogueLines>(tokenBase + "Lines", "dialogueLines", lines, "tokenBase", tokenBase);
            list.SetLocalisationTokens();
            return list;
        }

        static ColourPaletteConfig Palette(string name, params string[] colours)
        {
            Color[] list = new Color[colours.Length];
            for (int i = 0; i < colours.Length; i++)
            {
                int rgb = System.Convert.ToInt32(colours[i].Substring(1), 16);
                list[i] = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
            }
            ColourPreset[] presets =
            {
                Build.Asset<ColourPreset>(name + " 1"),
                Build.Asset<ColourPreset>(name + " 2", "indexShip", 1, "indexEffect", 4, "indexBackground", 0, "indexAlien", 3, "indexPowerup", 5, "indexShield", 6),
                Build.Asset<ColourPreset>(name + " 3", "indexShip", 4, "indexEffect", 7, "indexBackground", 2, "indexAlien", 8, "indexPowerup", 1, "indexShield", 5),
            };
            return Build.Asset<ColourPaletteConfig>(name, "paletteName", name, "colourList", list, "presets", presets);
        }
    }
}
