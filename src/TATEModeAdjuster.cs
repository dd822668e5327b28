using UnityEngine;
using UnityEngine.UI;

public class TATEModeAdjuster : TATEModeChangeDetection
{
    private float defaultCamSize = 7.5f;
    private float portraitCamSize;

    private Vector2 canvasSize;

    [SerializeField]
    private GridLayoutGroup myGrid;

    public RectTransform rotatableRect;
    public CanvasScaler canvasScaler;

    public void Initialise()
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.offsetMax = Vector2.zero;
        rect.offsetMin = Vector2.zero;
        rect.localPosition = Vector3.zero;

        rotatableRect.transform.SetParent(transform);

        // We use a smaller canvas in TATE mode with a constant height and aspect ratio. Move and Shoot does this so the 
        // player can only see the playable area, and does not get any hints of parallax or scrolling in the background.
        canvasSize = new Vector2(App.instance.appConfig.portraitWindowWidth, App.instance.appConfig.canvasResolution.y);
        // Because the Main Camera is now rotated along with the player by 90 degrees CW or CCW, we need to adjust its orthographic size since it won't auto-adjust.
        // The camera was originally sized to make vertical space 7.5 via its orthographic size, but to allow the reduced size of the canvas to be sized on the same scale we need to divide by 16:9. 
        portraitCamSize = defaultCamSize / 1.7777778f;

        bool mode = TATEModeManager.IsPortraitMode();
        OnModeChanged(mode);
    }

    public override void SetTATEModeLandscape()
    {
        Camera.main.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        rotatableRect.transform.eulerAngles = new Vector3(0f, 0f, 0f);

        canvasScaler.referenceResolution = App.instance.appConfig.canvasResolution;

        if (BorderArtworkManager.instance != null)
        {
            // Will only fade in if on black mode
            BorderArtworkManager.instance.SetFullArtworkEnabled(true);
        }

		Camera.main.orthographicSize = defaultCamSize;
    }

    public override void SetTATEModePortrait()
    {
        Vector3 rotateTowardsLeftSide, rotateTowardsRightSide;

        bool upsideDown = Preferences.instance.GetTATESetting() == (int)TATEMode.RightSideUp ? false : true;
        if (upsideDown)
        {
            rotateTowardsLeftSide = new Vector3(0, 0, 90);
            rotateTowardsRightSide = new Vector3(0, 0, -90);
        }
        else
        {
            rotateTowardsLeftSide = new Vector3(0, 0, -90);
            rotateTowardsRightSide = new Vector3(0, 0, 90);
        }

        Camera.main.transform.eulerAngles = rotateTowardsLeftSide;
        rotatableRect.transform.eulerAngles = rotateTowardsRightSide;

        canvasScaler.referenceResolution = new Vector2(canvasSize.y, canvasSize.x);

        if (BorderArtworkManager.instance != null)
        {
            // Will fade out fast, else artwork fades out slowly during sector transitions
            BorderArtworkManager.instance.SetFullArtworkEnabled(false);
        }

        Camera.main.orthographicSize = portraitCamSize;
    }
}
