/*
 * Holds project-wide build settings as a ScriptableObject asset: the target platform,
 * special-event and stat-logging switches, the version number in float and string form, and the
 * reference canvas resolution and scaling values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AppConfig", menuName = "SwitchNShoot/AppConfig")]
public class AppConfig : ScriptableObject
{
    [Header("Platform")]
    public Platform platform = Platform.Standalone;
    public bool specialEventBuild = false;
    public bool showSpecialEventGameOverMessages = false;
    public bool logPlayerStatsToFile = false;

    [Header("Version Number")]
    public float buildVersion = 1.2f;
    public string buildVersionAsString = "1.2.0";

    [Header("Canvas Resolution")]
    public Vector2Int canvasResolution = new Vector2Int(896, 504);
    public int pixelsPerUnit = 16;
    [Range(0f, 1f)] public float matchWidthOrHeight = 0.5f;
    public float portraitWindowWidth = 204f;
}
