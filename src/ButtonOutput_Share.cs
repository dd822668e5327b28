/*
 * Shares the player's final score as a captured image. A press reads the score and name,
 * rearranges the UI for the shot and blocks input, fills the share message, asks ShareScore to
 * capture a square image and optionally writes a numbered screenshot file. A coroutine then plays
 * the flash sound, shows the flash object for cameraFlashDuration seconds and restores the UI and
 * input in AfterCapture. BeforeCapture and AfterCapture are paired: an object hidden or shown
 * before the capture must also be listed in the after-capture arrays to be restored.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ButtonOutput_Share : ButtonOutput
{
    [Header("Button Extension Settings")] 
    [SerializeField] private bool alsoSaveScreenshot;

    [Header("Before Capture")]
    [SerializeField] private GameObject[] disableBeforeCapture;
    [SerializeField] private GameObject[] enableBeforeCapture;
    /// <summary>
    /// Touched only when the platform is Platform.MobileStore, as is its after-capture counterpart.
    /// </summary>
    [SerializeField] private GameObject disableBeforeCaptureGooglePlay;

    [Header("After Capture")]
    [SerializeField] private GameObject[] enableAfterCapture;
    [SerializeField] private GameObject[] disableAfterCapture;
    [SerializeField] private GameObject enableAfterCaptureGooglePlay;

    [Header("Components")]
    [SerializeField] private Image cImage;
    [SerializeField] private RectTransform highScoreTable;
    [SerializeField] private GameObject[] highScoreObjects;
    [SerializeField] private Vector3 highScoreReposition;
    [SerializeField] private ShareScore cShareScore;

    [Header("Capture FX")]
    [SerializeField] private float cameraFlashDuration = 0.5f;
    [SerializeField] private AudioClip cameraFlashSound;
    
    [SerializeField] private GameObject cameraFlashObject;

    [Header("Share Text")]
    [SerializeField] private string shareCaption = "Switch 'N' Shoot";
    [SerializeField] [TextArea] private string shareMessage = "I scored #SCORE# as #NAME# in #SwitchNShoot!\n\nswitchnshoot.example";

    private bool gotScoreAndName;
    private string _score;
    private string _name;

    /// <summary>
    /// Per-instance counter appended to screenshot names so repeated saves in one session get
    /// distinct files; it starts at zero for each new component.
    /// </summary>
    private int m_NumberCount;

    public override void OnButtonPressed()
    {
        if (!gotScoreAndName) { GetScoreAndName(); }
        BeforeCapture();
        
        CaptureImage();
        if (alsoSaveScreenshot)
        {
            CaptureScreenshot();
        }

        DoCaptureFXSequence();
    }

    private void GetScoreAndName()
    {
        int finalScore = ScoreManager.instance.GetFinalScore();
        
        _score = finalScore.ToString();
        _name = NameManager.instance.GetName();
    }

    private void BeforeCapture()
    {
        // To try and prevent unintended inputs
        InputManager.SetInputAllowed(false);

        for (int i = 0; i < disableBeforeCapture.Length; i++)
        {
            disableBeforeCapture[i].SetActive(false);
        }

        for (int i = 0; i < enableBeforeCapture.Length; i++)
        {
            enableBeforeCapture[i].SetActive(true);
        }

        if (App.instance.appConfig.platform == Platform.MobileStore)
        {
            disableBeforeCaptureGooglePlay.SetActive(false);
        }

        // Change the background colour
        FlashBackground.instance.TurnBackgroundToSelectedColour();

        cImage.enabled = false;
        // Each entry must carry both a FlashComponent and a Text; the flash is stopped and the
        // text forced visible so the captured image shows the scores steadily.
        for (int i = 0; i < highScoreObjects.Length; i++)
        {
            highScoreObjects[i].GetComponent<FlashComponent>().enabled = false;
            highScoreObjects[i].GetComponent<Text>().enabled = true;
        }

        shareMessage = shareMessage.Replace("#SCORE#", _score);
        shareMessage = shareMessage.Replace("######", _name);
    }

    /// <summary>
    /// Begin capture call chain
    /// </summary>
    private void CaptureImage()
    {
        // Screen.height is used for both sides, so on a 1920x1080 screen the request is 1080 by
        // 1080.
        int size = Screen.height;
        
        cShareScore.TakeScreenShot(size, size, shareCaption, shareMessage);
    }

    private void CaptureScreenshot()
    {
        m_NumberCount++;

        string numberStr = m_NumberCount.ToString();
     
        // Example: score 1200, name ACE and first save give sns_screenshot_1200_ace_1.png after
        // lowercasing, inside a Screenshots folder under Application.dataPath.
        string screenshotFilename = "sns_screenshot_" + _score + "_" + _name + "_" + numberStr + ".png";
        screenshotFilename = screenshotFilename.ToLower();
        string finalPath = Application.dataPath + "/Screenshots/";
        CreateFolderIfNonExistent(finalPath);
        ScreenCapture.CaptureScreenshot(finalPath + screenshotFilename);
    }

    //Create Directory if it does not exist
    private void CreateFolderIfNonExistent(string directoryPath)
    {
        if (!Directory.Exists(directoryPath))
        {
            Debug.Log("Directory doesn't exist. Creating...");
            Directory.CreateDirectory(directoryPath);
        }
    }

    /// <summary>
    /// Called after capture finishes
    /// </summary>
    private void DoCaptureFXSequence()
    {
        StartCoroutine(CaptureFXSequence());
    }

    /// <summary>
    /// Input stays blocked from BeforeCapture until AfterCapture runs at the end of this coroutine,
    /// roughly cameraFlashDuration seconds after the press.
    /// </summary>
    private IEnumerator CaptureFXSequence()
    {
        AudioPlayer.PlaySoundEffectNormal(cameraFlashSound, 0.0f);
        yield return new WaitForSeconds(0.0f);

        cameraFlashObject.SetActive(true);

        yield return new WaitForSeconds(cameraFlashDuration);

        cameraFlashObject.SetActive(false);

        AfterCapture();
    }

    private void AfterCapture()
    {
        for (int i = 0; i < enableAfterCapture.Length; i++)
        {
            enableAfterCapture[i].SetActive(true);
        }

        for (int i = 0; i < disableAfterCapture.Length; i++)
        {
            disableAfterCapture[i].SetActive(false);
        }

        // Swaps the background colour set by TurnBackgroundToSelectedColour before the capture for
        // the dimmed colour.
        FlashBackground.instance.TurnColourOfDeathDim();

        if (App.instance.appConfig.platform == Platform.MobileStore)
        {
            enableAfterCaptureGooglePlay.SetActive(true);
        }

        cImage.enabled = true;

        InputManager.SetInputAllowed(true);
    }
}
