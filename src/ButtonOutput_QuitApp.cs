/*
 * Quits the application on press, except that with goToQuitScreenIfSteam set on Platform.Steam it
 * loads the QuitScreen scene instead, and on WebPlayer or Arcade it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonOutput_QuitApp : ButtonOutput
{
    [SerializeField] private bool goToQuitScreenIfSteam;

    public override void OnButtonPressed()
    {
        if (goToQuitScreenIfSteam && App.instance.appConfig.platform == Platform.Steam)
        {
            SceneManager.LoadScene("QuitScreen");
            return;
        }

        if (App.instance.appConfig.platform != Platform.WebPlayer &&
            App.instance.appConfig.platform != Platform.Arcade)
        {
            Debug.Log("Quit app.");
            Application.Quit();
        }
    }
}
