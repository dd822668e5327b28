/*
 * Runs the closing-walls hazard as a Disabled, Warning, Enabled state machine. TriggerWalls shows
 * the warnings and starts a timer, and Update swaps in the walls once warningDuration has passed.
 * Each trigger after the first moves the warnings and both spawn widths inward by squeezeDistance;
 * when the walls appear, it moves them in too and shakes the camera. ResetWalls restores every
 * position, both spawners and the counter.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    private enum WallState { Disabled, Warning, Enabled };
    private WallState wallState;

    private float squeezeDistance = 0.5f;
    private float defaultWallPosition = 14f;
    private float defaultWarningPosition = 4f;

    [SerializeField]
    private GameObject wallLeft;
    [SerializeField]
    private GameObject wallRight;
    [SerializeField]
    private GameObject warningParent;
    [SerializeField]
    private GameObject warningLeft;
    [SerializeField]
    private GameObject warningRight;
    [SerializeField]
    private float warningDuration = 1.2f;
    /// <summary>
    /// Absolute Time.time at which the current warning ends, set by TriggerWalls.
    /// </summary>
    private float warningExpiryTime;
    [SerializeField]
    private AudioClip wallAppearSound;

    /// <summary>
    /// Number of triggers since the last reset; squeezing starts from the second trigger.
    /// </summary>
    private int counter;

    void Awake()
    {
        wallState = WallState.Disabled;
    }

    void Start()
    {
        SetWallsActive(false);
        SetWarningsActive(false);
    }

    void Update()
    {
        if (wallState == WallState.Warning)
        {
            if (Time.time >= warningExpiryTime)
            {
                WarningExpired();
            }
        }
    }

    void WarningExpired()
    {
        SetWarningsActive(false);
        SetWallsActive(true);

        // Example: the second trigger makes counter 2, so each wall moves 0.5 inward; a third
        // trigger moves each wall another 0.5, giving 1.0 in total.
        if (counter > 1)
        {
            SqueezeWalls();
        }

        wallState = WallState.Enabled;
        AudioPlayer.PlaySoundEffectDucked(wallAppearSound, 0.05f);
    }

    public void TriggerWalls()
    {
        counter++;

        if (counter > 1)
        {
            // Squeezing happens before the warnings are shown, so they appear at the new, narrower
            // positions.
            SqueezeWarningsAndSpawners();
        }
        SetWarningsActive(true);
        warningExpiryTime = Time.time + warningDuration;
        wallState = WallState.Warning;
    }

    public void ResetWalls()
    {
        SetWallsActive(false);
        SetWarningsActive(false);

        // Walls return to ±14 and warnings to ±4 on local x, undoing any squeeze.
        wallLeft.transform.localPosition = new Vector3(-defaultWallPosition, 0f, 10f);
        wallRight.transform.localPosition = new Vector3(defaultWallPosition, 0f, 10f);
        warningLeft.transform.localPosition = new Vector3(-defaultWarningPosition, 0f, 10f);
        warningRight.transform.localPosition = new Vector3(defaultWarningPosition, 0f, 10f);
        PowerupSpawner.instance.ResetSpawnWidth();
        EnemySpawner.instance.ResetSpawnWidth();

        counter = 0;
        wallState = WallState.Disabled;
    }

    void SqueezeWalls()
    {
        wallLeft.transform.position += new Vector3(squeezeDistance, 0f, 0f);
        wallRight.transform.position -= new Vector3(squeezeDistance, 0f, 0f);
        GameController.cameraShake.Shake(Thinksquirrel.Utilities.CameraShake.ShakeType.CameraMatrix, 99999, TATEModeManager.GetCameraShakeSettingsForCurrentMode(new Vector3(0.25f, 1f, 0f)), new Vector3(0f, 0f, 0f), 0.2f, 150f, 0f, 0f, true);
    }

    void SqueezeWarningsAndSpawners()
    {
        warningLeft.transform.position += new Vector3(squeezeDistance, 0f, 0f);
        warningRight.transform.position -= new Vector3(squeezeDistance, 0f, 0f);
        PowerupSpawner.instance.SqueezeSpawnWidth(squeezeDistance);
        EnemySpawner.instance.SqueezeSpawnWidth(squeezeDistance);
    }

    void SetWallsActive(bool newState)
    {
        wallLeft.SetActive(newState);
        wallRight.SetActive(newState);
    }

    void SetWarningsActive(bool newState)
    {
        // The shared WarningSign is shown and hidden together with warningParent.
        warningParent.SetActive(newState);

        if (newState == false)
        {
            WarningSign.instance.HideWarning();
        }
        else
        {
            WarningSign.instance.ShowWarning();
        }
    }
}
