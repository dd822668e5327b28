/*
 * Plays the hyperdrive jump effects and times how long the jump lasts. GameController enables the
 * component and calls StartHyperdriveEffects, which swaps the slow starfield for the fast one,
 * shakes the camera and records the end time. Update then calls GameController.EndHyperdrive once
 * that time passes, which calls StopHyperdriveEffects to restore the slow starfield and disable
 * the component.
 */
using UnityEngine;
using Thinksquirrel.Utilities;

public class Hyperdrive : MonoBehaviour
{
    bool hyperdriving;

    [SerializeField] ParticleSystem slowStarfield;
    [SerializeField] ParticleSystem fastStarfield;
    [SerializeField] AudioClip hyperdriveSound;

    // Shake Info
    int shakeNumber = 600;
    Vector3 shakeAmount = new Vector3(1f, 0.5f, 0f);
    float shakeDistance = 0.5f;
    float shakeSpeed = 100f;
    float shakeDecay;

    private float hyperdriveDuration;
    private float hyperdriveEndTime;

    public void Initialise(float fHyperdriveDuration)
    {
        hyperdriveDuration = fHyperdriveDuration;
    }
    
    public void StartHyperdriveEffects()
    {
        GameController.cameraShake.CancelShake();
        slowStarfield.Stop();
		slowStarfield.Clear();
		fastStarfield.Play();
        AudioPlayer.PlaySoundEffectDucked(hyperdriveSound, 0.05f);
        GameController.cameraShake.Shake(CameraShake.ShakeType.CameraMatrix, shakeNumber, TATEModeManager.GetCameraShakeSettingsForCurrentMode(shakeAmount), new Vector3(0f,0f,1f), shakeDistance, shakeSpeed, shakeDecay);
        FlashBackground.instance.FlashForSingleFrame();
        // Example: a duration of 3 started at Time.time 10 ends on the first frame at or after 13.
        hyperdriveEndTime = Time.time + hyperdriveDuration;
        hyperdriving = true;
    }

    void Update()
    {
        if (hyperdriving && Time.time >= hyperdriveEndTime)
        {
            GameController.instance.EndHyperdrive();
        }
    }

    public void StopHyperdriveEffects()
    {
        // Cleared first so Update stops calling EndHyperdrive on later frames.
        hyperdriving = false;
        GameController.cameraShake.CancelShake();
        fastStarfield.Stop();
        fastStarfield.Clear();
        slowStarfield.Play();
        FlashBackground.instance.FlashForSingleFrame();
		this.enabled = false;
    }
}
