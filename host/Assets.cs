/*
 * The host's part: the project's ScriptableObject assets, made in code with working content
 * (what Unity keeps in .asset files): the app, arcade and platform configs and the colour palettes.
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
                Palette("Arcade", "#000000", "#FFFFFF", "#1D2B53", "#FF004D", "#FFEC27", "#29ADFF", "#00E436", "#FFA300", "#7E2553"),
                Palette("Gameboy", "#0F380F", "#9BBC0F", "#306230", "#8BAC0F", "#E0F8D0", "#88C070", "#346856", "#081820", "#C4F0C2"),
                Palette("Sunset", "#2E1A47", "#FFD3A5", "#5C2751", "#FF6F59", "#F9C80E", "#43BCCD", "#EA3546", "#662E9B", "#FFFFFF"),
                Palette("Ice", "#0B1F3A", "#E8F1F2", "#1B3B6F", "#A3CEF1", "#6096BA", "#274C77", "#FFFFFF", "#8B8C89", "#DDE6ED"),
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
