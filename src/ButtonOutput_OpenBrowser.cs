/*
 * Opens a web page chosen per platform when the button is pressed. GetURL picks the address and
 * GoToURL opens it; on Platform.Steam the call passes through OpenInSteam, which also ends in
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.Serialization;


public class ButtonOutput_OpenBrowser : ButtonOutput
{
    /// <summary>
    /// FormerlySerializedAs keeps values saved under the old field name URL loading into this
    /// field.
    /// </summary>
    [Header("Button Extension Settings")] [FormerlySerializedAs("URL")] [SerializeField]
    private string URL_Default;

    [SerializeField] private string URL_Steam;
    [SerializeField] private string URL_Kartridge;
    [SerializeField] private string URL_MobileStore;

    public override void OnButtonPressed()
    {
        string url = GetURL();
        GoToURL(url);
    }

    /// <summary>
    /// A platform-specific URL wins only when set; on Platform.Kartridge with an empty
    /// URL_Kartridge the default is used, and if that is empty too an error is logged and a fixed
    /// fallback address is returned, so the result is never empty.
    /// </summary>
    private string GetURL()
    {
        Platform platform = App.instance.appConfig.platform;
        if (platform == Platform.Steam && !string.IsNullOrEmpty(URL_Steam))
        {
            return URL_Steam;
        }

        if (platform == Platform.Kartridge && !string.IsNullOrEmpty(URL_Kartridge))
        {
            return URL_Kartridge;
        }

        if (platform == Platform.MobileStore && !string.IsNullOrEmpty(URL_MobileStore))
        {
            return URL_MobileStore;
        }

        //Default
        if (!string.IsNullOrEmpty(URL_Default))
        {
            return URL_Default;
        }

        Debug.LogError("Undefined URL for platform: " + platform.ToString(), this);
        return "https://www.studio.example/";
    }

    private void GoToURL(string _url)
    {
        if (App.instance.appConfig.platform == Platform.Steam)
        {
            OpenInSteam(_url);
            return;
        }

        OpenInWebBrowser(_url);
    }

    private void OpenInWebBrowser(string _url)
    {
        Application.OpenURL(_url);
    }

    private void OpenInSteam(string _url)
    {
        OpenInWebBrowser(_url);
    }
}
