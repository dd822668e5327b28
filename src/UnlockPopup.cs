/*
 * Game-scene popup that tells the player a colour palette was unlocked. Palettes unlock by best
 * sector (ColourManager.PaletteIsUnlocked), so GameController calls ReachedNewSector on each
 * hyperdrive before it raises the best sector in Stats: when the new sector passes the best and a
 * palette of that index exists, the popup shows that palette's name for a few seconds; otherwise
 * nothing is shown. Awake registers the singleton and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPopup : MonoBehaviour
{
    [SerializeField] private GameObject popupObject;
    [SerializeField] private Text popupText;
    [SerializeField] private float displayDuration = 3f;

    private float hideTime;
    private bool visible;

    public static UnlockPopup instance;

    private void Awake()
    {
        instance = this;
        SetVisible(false);
    }

    private void Update()
    {
        if (visible && Time.time >= hideTime)
        {
            SetVisible(false);
        }
    }

    public void ReachedNewSector(int sector)
    {
        // Stats still holds the previous best here, so only a first visit to this sector counts.
        if (sector <= Stats.instance.statSector || sector >= ColourManager.GetNumberOfPalettes())
        {
            return;
        }

        ColourPaletteConfig palette = ColourManager.GetColourPaletteConfig(sector);
        popupText.text = I2.Loc.LocalizationManager.GetTranslation("GAMEPLAY_PaletteUnlocked") + " " + palette.paletteName;

        hideTime = Time.time + displayDuration;
        SetVisible(true);
    }

    private void SetVisible(bool active)
    {
        visible = active;
        popupObject.SetActive(active);
    }
}
