/*
 * Leaves the current scene when its button is pressed: it shuts off game input and the UI event
 * system so nothing else can be pressed, optionally saves player prefs, hides the banner ad and
 * fades the main music, then activates the screen wipe and hands it the scene name to load.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonOutput_LoadLevel : ButtonOutput
{
    [Header("Button Extension Settings")] [SerializeField]
    private string levelToLoad;

    [SerializeField] private bool savePlayerPrefs;
    [SerializeField] private bool fadeOutMusic = true;
    [SerializeField] private bool cleanupBannerAd;

    public override void OnButtonPressed()
    {
        InputManager.allowInput = false;
        EventSystem.current.gameObject.SetActive(false);

        if (savePlayerPrefs)
        {
            App.SavePlayerPrefs();
        }

        if (cleanupBannerAd && AdLogic.instance != null)
        {
            AdLogic.instance.HideBanner(0.0f);
        }


        if (fadeOutMusic)
        {
            Jukebox.reference.FadeOutMain(0.2f);
        }

        ScreenWipe.instance.gameObject.SetActive(true);
        ScreenWipe.instance.StartScreenWipeThenLoadLevel(levelToLoad);
    }
}
