/*
 * Applies appConfig's reference resolution, pixels per unit and width/height match to the sibling
 * CanvasScaler, and sets the portrait window's width while keeping its height. Start then spawns a
 * TATEModeAdjuster under root, hands it the portrait rect and the scaler, and initialises it. It
 * skips this in arcade builds or when no prefab is assigned. Without a serialized config it falls
 * back to App.instance.appConfig, which needs App to exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CanvasScaler))]
public class CanvasController : MonoBehaviour
{
    [SerializeField] private AppConfig appConfig;
    [SerializeField] private RectTransform root;
    [SerializeField] private RectTransform portraitWindowRect;

    [Header("TATE Mode")]
    [SerializeField] private TATEModeAdjuster tateModePrefab;

    //Initialise Canvas Scaler & resize game window where necessary IF the canvas is active at the start of the scene
    //Canvas instantiation from another game object does not get picked up here, and is instead handled in the start screen's intro text panel animation script
    void Start()
    {
        if (appConfig == null)
        {
            appConfig = App.instance.appConfig;
        }
        SetPortraitRectWidth();
        SpawnTATEModeAdjuster();
    }

    public void SetPortraitRectWidth()
    {
        CanvasScaler scaler = GetComponent<CanvasScaler>();

        scaler.referenceResolution = appConfig.canvasResolution;
        scaler.referencePixelsPerUnit = appConfig.pixelsPerUnit;
        scaler.matchWidthOrHeight = appConfig.matchWidthOrHeight;

        if (portraitWindowRect != null)
        {
            // Only the width changes: a portraitWindowWidth of 600 on a 500x1000 rect gives
            // 600x1000.
            portraitWindowRect.sizeDelta = new Vector2(appConfig.portraitWindowWidth, portraitWindowRect.sizeDelta.y);
        }
    }

    private void SpawnTATEModeAdjuster()
    {
        //If arcade mode is active, then TATE mode is not required (as its hardware only runs TATE cabs)
        if (App.IsArcadeBuild())
        {
            return;
        }

        if (tateModePrefab == null)
            return;
        
        // The rect and the scaler are handed over before Initialise is called.
        TATEModeAdjuster tateMode = Instantiate(tateModePrefab, Vector3.zero, Quaternion.identity, root);
        tateMode.rotatableRect = portraitWindowRect;
        tateMode.canvasScaler = GetComponent<CanvasScaler>();
        tateMode.Initialise();
    }
}
