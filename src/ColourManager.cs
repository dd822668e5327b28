using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SubjectNerd.Utilities;

/// <summary>
/// Colour manager is intended to be largely data-driven, so that we can add as many
/// colour palettes as we like to the colourPalettes[] array.
/// Spritesheets using these colours will each have a different MatType in the SpriteConfig script.
/// </summary>
public class ColourManager : MonoBehaviour 
{
    private ObscuredString pPrefKey_Ship    = "ColourIndexShip";
    private ObscuredString pPrefKey_Alien   = "ColourIndexAlien";
    private ObscuredString pPrefKey_Effect  = "ColourIndexEffect";
    private ObscuredString pPrefKey_Powerup = "ColourIndexPowerup";
    private ObscuredString pPrefKey_Shield  = "ColourIndexShield";
    private ObscuredString pPrefKey_Background = "ColourIndexBackground";
    private ObscuredString pPrefKey_Palette = "ColourPalette";

    // Standard Colours.
    private ObscuredInt defaultColourIndexShip =        0;
    private ObscuredInt defaultColourIndexAlien =       3;
    private ObscuredInt defaultColourIndexEffect =      0;
    private ObscuredInt defaultColourIndexPowerup =     4;
    private ObscuredInt defaultColourIndexShield =      5;
    private ObscuredInt defaultColourIndexBackground =  2;

    
    public static ColourManager instance;

    [SerializeField]
    [Reorderable]
    ColourPaletteConfig[] colourPalettesStandard;      // Array of standard Colour Palettes.
    [SerializeField]
    [Reorderable]
    ColourPaletteConfig[] colourPalettesSwitch;        // Array of switchable Colour Palettes.
    ColourPaletteConfig[] colourPalettes;              // Array of colour palettes that are currently being used.

    // Keeps track of the player's chosen colours:
    int currentPaletteIndex =   0;          // The current chosen colour palette.
    int currentPaletteIndex_Preview = 0;    // The previewed palette, when changing palettes.
    int currentPresetIndex =    0;          // The current chosen preset from the selected colour palette.

    // Indices of each of the player's colour choices from the current colour palette:
    int colourIndexShip =       0;          // Index of player's ship colour (from the chosen palette).
    int colourIndexAlien =      0;          // Index of player's alien colour (from the chosen palette).
    int colourIndexEffect =     0;          // Index of player's effect colour (from the chosen palette).
    int colourIndexPowerup =    0;          // Index of player's powerup colour (from the chosen palette).
    int colourIndexShield =     0;          // Index of player's shield colour (from the chosen palette).
    int colourIndexBackground = 0;          // Index of player's background colour (from the chosen palette).

    [HideInInspector]
    public float lastChangeTime;            // A record of the last time a colour was changed from this colour manager class.


    // This is separate so that colour initialisation will work with both the start screen and the game scene.
    public void Initialise()
    {
        instance = this;

        colourPalettes = colourPalettesStandard;

        LoadPalettePreferences();
    }

    public void LoadPalettePreferences()
    {
        currentPaletteIndex = ObscuredPrefs.GetInt(pPrefKey_Palette, 0);
        ResetPreviewedPalette();
        colourIndexShip = ObscuredPrefs.GetInt(pPrefKey_Ship, colourPalettes[0].presets[0].indexShip);
        colourIndexAlien = ObscuredPrefs.GetInt(pPrefKey_Alien, colourPalettes[0].presets[0].indexAlien);
        colourIndexEffect = ObscuredPrefs.GetInt(pPrefKey_Effect, colourPalettes[0].presets[0].indexEffect);
        colourIndexPowerup = ObscuredPrefs.GetInt(pPrefKey_Powerup, colourPalettes[0].presets[0].indexPowerup);
        colourIndexShield = ObscuredPrefs.GetInt(pPrefKey_Shield, colourPalettes[0].presets[0].indexShield);
        colourIndexBackground = ObscuredPrefs.GetInt(pPrefKey_Background, colourPalettes[0].presets[0].indexBackground);
        BroadcastChange();
    }

    // Changes a single colour preference. Also saves the player's colour choice for next play session.
    public void ChangeColourPref(ColouredSpriteType spriteType, ObscuredInt newIndex)
    {
        // If the change is going to put both the Background and Player Ship colours the same colour, we'll actually need to reassign the player
        // ship back to what it was before (the back to the background) - this prevents the same colour being displayed twice.
        if (spriteType == ColouredSpriteType.Ship && newIndex == colourIndexBackground)
        {
            colourIndexBackground = colourIndexShip;
            ObscuredPrefs.SetInt(pPrefKey_Background, colourIndexShip);
        }
        else if (spriteType == ColouredSpriteType.Background && newIndex == colourIndexShip)
        {
            colourIndexShip = colourIndexBackground;
            ObscuredPrefs.SetInt(pPrefKey_Ship, colourIndexBackground);
        }

        // Do the intended change on the material type indicated.
        switch (spriteType)
        {
            case ColouredSpriteType.Ship:
                ChangeColour_Ship(newIndex);
                break;
            case ColouredSpriteType.Alien:
                ChangeColour_Alien(newIndex);
                break;
            case ColouredSpriteType.Effect:
                ChangeColour_Effect(newIndex);
                break;
            case ColouredSpriteType.Powerup:
                ChangeColour_Powerup(newIndex);
                break;
            case ColouredSpriteType.Shield:
                ChangeColour_Shield(newIndex);
                break;
            case ColouredSpriteType.Background:
                ChangeColour_Background(newIndex);
                break;
            default:
                Debug.LogError("No valid type used when setting the sprite colour preferences.");
                return;
        }
        BroadcastChange();
    }

    // Changes ship colour in the mat and colour manager's local preference...
    private void ChangeColour_Ship(int newIndex)
    {
        colourIndexShip = newIndex;
        ObscuredPrefs.SetInt(pPrefKey_Ship, newIndex);
    }

    // Changes alien colour in the mat and colour manager's local preference...
    private void ChangeColour_Alien(int newIndex)
    {
        colourIndexAlien = newIndex;
        ObscuredPrefs.SetInt(pPrefKey_Alien, newIndex);
    }

    // Changes effect colour in the mat and colour manager's local preference...
    private void ChangeColour_Effect(int newIndex)
    {
        colourIndexEffect = newIndex;
        ObscuredPrefs.SetInt(pPrefKey_Effect, newIndex);
    }

    // Changes powerup colour in the mat and colour manager's local preference...
    private void ChangeColour_Powerup(int newIndex)
    {
        colourIndexPowerup = newIndex;
        ObscuredPrefs.SetInt(pPrefKey_Powerup, newIndex);
    }

    // Changes shield colour in the mat and colour manager's local preference...
    private void ChangeColour_Shield(int newIndex)
    {
        colourIndexShield = newIndex;
        ObscuredPrefs.SetInt(pPrefKey_Shield, newIndex);
    }
    
    // Changes background colour in the mat and colour manager's local preference...
    private void ChangeColour_Background(int newIndex)
    {
        colourIndexBackground = newIndex;
        ObscuredPrefs.SetInt(pPrefKey_Background, newIndex);
    }

    // This is here to broadcast out that changes have occurred - especially so the Player ship can be properly recoloured at the correct time in the update order,
    // if colours are changed partway through the level.
    private void BroadcastChange()
    {
        lastChangeTime = Time.time;
        if (OnColoursChanged != null)
            OnColoursChanged();
    }

    public delegate void ColoursChangedAction();
    public static event ColoursChangedAction OnColoursChanged;

    // This functions changes the colour palette - the set of colour presets.
    // When this is called, the colour preset is set back to the first available preset (the zeroeth index).
    public void ChangeColourPalette(int newIndex, bool showPopup)
    {
        if (!PaletteIsUnlocked(newIndex))
        {
            return;
        }

        currentPaletteIndex = newIndex;
        currentPresetIndex = 0;
        ObscuredPrefs.SetInt(pPrefKey_Palette, currentPaletteIndex);
        ApplyPreset(showPopup);

        ResetPreviewedPalette();
    }

    public void GoToNextColourPalette()
    {
        currentPaletteIndex_Preview++;
        if (currentPaletteIndex_Preview >= colourPalettes.Length)
            currentPaletteIndex_Preview = 0;
        if (PaletteIsUnlocked(currentPaletteIndex_Preview))
            ChangeColourPalette(currentPaletteIndex_Preview, true);
        ColourPalettePopup.DisplayPopupCurrentIndex(currentPaletteIndex_Preview, currentPresetIndex);
        if (AudioPlayer.instance != null) AudioPlayer.PlaySoundEffectNormal(AudioPlayer.instance.menuSelect, 0.0f);
    }

    public void GoToPreviousColourPalette()
    {
        currentPaletteIndex_Preview--;
        if (currentPaletteIndex_Preview < 0)
            currentPaletteIndex_Preview = colourPalettes.Length - 1;
        if (PaletteIsUnlocked(currentPaletteIndex_Preview))
            ChangeColourPalette(currentPaletteIndex_Preview, true);
        ColourPalettePopup.DisplayPopupCurrentIndex(currentPaletteIndex_Preview, currentPresetIndex);
        if (AudioPlayer.instance != null) AudioPlayer.PlaySoundEffectNormal(AudioPlayer.instance.menuSelect, 0.0f);
    }

    // This functions changes the colour preset from the current colour palette.
    public void ChangeColourPreset(int newPreset, bool showPopup)
    {
        currentPresetIndex = newPreset;
        ApplyPreset(showPopup);
    }

    public void GoToNextColourPreset()
    {
        if (!PaletteIsUnlocked(currentPaletteIndex))
        {
            return;
        }

        currentPresetIndex++;
        if (currentPresetIndex >= colourPalettes[currentPaletteIndex].presets.Length)
            currentPresetIndex = 0;
        ApplyPreset(true);
        if (AudioPlayer.instance != null) AudioPlayer.PlaySoundEffectNormal(AudioPlayer.instance.menuSelect, 0.0f);
    }

    public void GoToPreviousColourPreset()
    {
        if (!PaletteIsUnlocked(currentPaletteIndex))
        {
            return;
        }

        currentPresetIndex--;
        if (currentPresetIndex < 0)
            currentPresetIndex = colourPalettes[currentPaletteIndex].presets.Length - 1;
        ApplyPreset(true);
        if (AudioPlayer.instance != null) AudioPlayer.PlaySoundEffectNormal(AudioPlayer.instance.menuSelect, 0.0f);
    }

    public void ResetPreviewedPalette()
    {
        currentPaletteIndex_Preview = currentPaletteIndex;
    }

    // Changes all the colours to what is being requested in the chosen preset.
    private void ApplyPreset(bool showPopup)
    {
        ColourPreset colourPreset = colourPalettes[currentPaletteIndex].presets[currentPresetIndex];

        ChangeColour_Ship(colourPreset.indexShip);
        ChangeColour_Alien(colourPreset.indexAlien);
        ChangeColour_Effect(colourPreset.indexEffect);
        ChangeColour_Powerup(colourPreset.indexPowerup);
        ChangeColour_Shield(colourPreset.indexShield);
        ChangeColour_Background(colourPreset.indexBackground);

        BroadcastChange();
        if (showPopup)
            ColourPalettePopup.DisplayPopupCurrentIndex(currentPaletteIndex, currentPresetIndex);
    }
    
    public void ResetAllColours()
    {
        // Make sure we use the default colour palette...
        ChangeColourPalette(0, false);
        ChangeColourPreset(0, false);

        ChangeColour_Ship(defaultColourIndexShip);
        ChangeColour_Alien(defaultColourIndexAlien);
        ChangeColour_Effect(defaultColourIndexEffect);
        ChangeColour_Powerup(defaultColourIndexPowerup);
        ChangeColour_Shield(defaultColourIndexShield);
        ChangeColour_Background(defaultColourIndexBackground);

        BroadcastChange();
    }

    public bool BackgroundUsesDefaultColour()
    {
        if (colourIndexBackground == defaultColourIndexBackground)
        {
            return true;
        }
        return false;
    }

    // Returns the colour of our choice...
    public static Color GetChosenColour(ColouredSpriteType _spriteType)
    {
        ColourPaletteConfig currentConfig = instance.colourPalettes[instance.currentPaletteIndex];
        switch (_spriteType)
        {
            case ColouredSpriteType.Ship:
                return currentConfig.GetColourFromList(instance.colourIndexShip);
            case ColouredSpriteType.Alien:
                return currentConfig.GetColourFromList(instance.colourIndexAlien);
            case ColouredSpriteType.Effect:
                return currentConfig.GetColourFromList(instance.colourIndexEffect);
            case ColouredSpriteType.Powerup:
                return currentConfig.GetColourFromList(instance.colourIndexPowerup);
            case ColouredSpriteType.Shield:
                return currentConfig.GetColourFromList(instance.colourIndexShield);
            case ColouredSpriteType.Background:
                return currentConfig.GetColourFromList(instance.colourIndexBackground);
            default:
                return Color.white;
        }
    }

    public static Color GetColourFromCurrentPalette(int index)
    {
        ColourPaletteConfig currentConfig = instance.colourPalettes[instance.currentPaletteIndex];
        return currentConfig.GetColourFromList(index);
    }

    public static ColourPaletteConfig GetColourPaletteConfig(int index)
    {
        ColourPaletteConfig palette = instance.colourPalettes[index];
        return palette;
    }

    // Get the colour palettes for the sake of displaying the colour column gradients in the menu screens...
    public static ColourPaletteConfig GetCurrentColourPaletteConfig()
    {
        ColourPaletteConfig palette = instance.colourPalettes[instance.currentPaletteIndex];
        return palette;
    }

    // Checks if palette is unlocked or not.
    public static bool PaletteIsUnlocked(int index)
	{
        if (Stats.instance.statSector >= index)   // Index is unlocked if the Sector record is index or greater...
        {
            return true;
        }
        return false;
    }

    // Gets the number of palettes
    public static int GetNumberOfPalettes()
    {
        return instance.colourPalettes.Length;
    }

    void Update()
    {
            // Keyboard shortcuts for colour changing...
        #if UNITY_EDITOR || UNITY_WEBPLAYER || UNITY_STANDALONE_WIN
        if (Input.GetKeyDown(App.instance.chosenPlatformConfig.nextColourPalette))
        {
            GoToNextColourPalette();
        }
        else if (Input.GetKeyDown(App.instance.chosenPlatformConfig.previousColourPalette))
        {
            GoToPreviousColourPalette();
        }
        else if (Input.GetKeyDown(App.instance.chosenPlatformConfig.nextColourPreset))
        {
            GoToNextColourPreset();
        }
        else if (Input.GetKeyDown(App.instance.chosenPlatformConfig.previousColourPreset))
        {
            GoToPreviousColourPreset();
        }
        #endif
    }
}
