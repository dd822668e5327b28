/*
 * Replaces a Text's content once, in Awake, with a string chosen by build and platform: either a
 * hard-coded string or an I2 translation of a token. Both lookups use the same priority:
 * special-event build, then MobileStandalone or MobileStore, then WebPlayer, then desktop for
 * everything else. An empty result leaves the text as authored in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextByPlatform : MonoBehaviour
{
    [SerializeField] private Text cText;
    [SerializeField] private bool useLocalisedText;
    
    [Header("Hard-coded strings")] [SerializeField]
    private string stringOnDesktop;

    [SerializeField] private string stringOnSpecialEvent;
    [SerializeField] private string stringOnMobile;
    [SerializeField] private string stringOnWeb;
    
    [Header("I2 Localize string tokens")] [SerializeField]
    private string tokenOnDesktop;

    [SerializeField] private string tokenOnSpecialEvent;
    [SerializeField] private string tokenOnMobile;
    [SerializeField] private string tokenOnWeb;

    private void Awake()
    {
        string str;
        if (useLocalisedText)
        {
            str = GetLocalisedString();
        }
        else
        {
            str = GetHardCodedString();
        }

        // Null or empty means no string was configured or no translation was found, so the
        // existing text is kept rather than blanked.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        
        cText.text = str;
    }

    private string GetLocalisedString()
    {        
        // The special-event check comes first, so it wins over the platform; a special-event
        // WebPlayer build gets the special-event token, not the web one.
        if (App.IsSpecialEventBuild())
        {
            return I2.Loc.LocalizationManager.GetTranslation(tokenOnSpecialEvent);
        }
        
        if (App.instance.appConfig.platform == Platform.MobileStandalone ||
            App.instance.appConfig.platform == Platform.MobileStore)
        {
            return I2.Loc.LocalizationManager.GetTranslation(tokenOnMobile);
        }

        if (App.instance.appConfig.platform == Platform.WebPlayer)
        {
            return I2.Loc.LocalizationManager.GetTranslation(tokenOnWeb);
        }
        
        return I2.Loc.LocalizationManager.GetTranslation(tokenOnDesktop);
    }

    private string GetHardCodedString()
    {
        if (App.IsSpecialEventBuild())
        {
            return stringOnSpecialEvent;
        }
        
        if (App.instance.appConfig.platform == Platform.MobileStandalone ||
            App.instance.appConfig.platform == Platform.MobileStore)
        {
            return stringOnMobile;
        }

        if (App.instance.appConfig.platform == Platform.WebPlayer)
        {
            return stringOnWeb;
        }
        
        return stringOnDesktop;
    }
    
}
