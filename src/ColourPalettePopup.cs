/*
 * Shows a temporary popup naming a colour palette and preset, with a locked variant for palettes
 * not yet unlocked. A static entry point forwards to the single registered instance, Update hides
 * it once displayDuration has passed, and every hide also resets ColourManager's previewed
 * palette. The locked label text is rebuilt whenever App reports a language change.
 */
using UnityEngine;

public class ColourPalettePopup : MonoBehaviour
{
    public static ColourPalettePopup instance;

    [SerializeField] private UnityEngine.UI.Image icon;
    [SerializeField] private Sprite unlockedIcon;
    [SerializeField] private float displayDuration = 3.0f;

    private string lockedString;

    [SerializeField] private UnityEngine.UI.Text paletteNameLabel;
    [SerializeField] private UnityEngine.UI.Text presetNumberLabel;

    [SerializeField] private Animator cAnimator;

    private float hideTime;
    private bool visible;


    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        BuildLockedString();
        HidePopup(true);
    }

    private void Update()
    {
        if (!visible)
        {
            return;
        }

        if (Time.time >= hideTime)
        {
            HidePopup(false);
        }
    }

    /// <summary>
    /// Silently ignored while no popup has registered itself in Awake.
    /// </summary>
    public static void DisplayPopupCurrentIndex(int paletteIndex, int presetIndex)
    {
        if (instance == null)
        {
            return;
        }

        instance.DisplayPopupCurrentIndex_Instance(paletteIndex, presetIndex);
    }

    private void DisplayPopupCurrentIndex_Instance(int paletteIndex, int presetIndex)
    {
        ColourPaletteConfig colourPalette = ColourManager.GetColourPaletteConfig(paletteIndex);
        if (ColourManager.PaletteIsUnlocked(paletteIndex))
        {
            // Indices are shown one-based: palette 2 with preset 0 of a four-preset palette reads
            // as '3: name' and '1/4'.
            paletteNameLabel.text = (paletteIndex + 1) + ": " + colourPalette.paletteName;
            presetNumberLabel.text = (presetIndex + 1) + "/" + colourPalette.presets.Length;
            presetNumberLabel.gameObject.SetActive(true);
            icon.sprite = unlockedIcon;
        }
        else
        {
            // For the same palette when locked, the label is '3' then lockedString then '2',
            // ending with the zero-based index.
            paletteNameLabel.text = (paletteIndex + 1) + lockedString + paletteIndex;
            presetNumberLabel.gameObject.SetActive(false);
            icon.sprite = App.instance.lockedIcon;
        }

        // Each new display restarts the timer, so repeated calls keep the popup up until
        // displayDuration after the last one.
        hideTime = Time.time + displayDuration;
        // Clears any pending instant-hide trigger so it can't cut off the popup being shown now.
        cAnimator.ResetTrigger("forceInstantHide");
        SetVisible(true);
    }

    private void HidePopup(bool forceInstantHide)
    {
        ColourManager.instance.ResetPreviewedPalette();
        if (forceInstantHide)
        {
            cAnimator.SetTrigger("forceInstantHide");
        }

        SetVisible(false);
    }

    private void SetVisible(bool active)
    {
        visible = active;
        cAnimator.SetBool("active", active);
    }

    private void OnLanguageChanged()
    {
        HidePopup(true);
        BuildLockedString();
    }

    private void BuildLockedString()
    {
        lockedString = ": ??? - " + I2.Loc.LocalizationManager.GetTranslation("GAMEPLAY_Sector") + " ";
    }

    private void OnEnable()
    {
        App.OnLanguageChanged += OnLanguageChanged;
    }

    private void OnDisable()
    {
        App.OnLanguageChanged -= OnLanguageChanged;
    }
}
