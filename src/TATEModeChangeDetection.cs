/*
 * Base for components that react to TATE changes: while enabled it listens to
 * TATEModeManager.OnModeChanged and routes true to SetTATEModePortrait, false to
 * SetTATEModeLandscape.
 */
using UnityEngine;

public abstract class TATEModeChangeDetection : MonoBehaviour
{
    public abstract void SetTATEModePortrait();
    public abstract void SetTATEModeLandscape();

    private void OnEnable()
    {
        TATEModeManager.OnModeChanged += OnModeChanged;
    }

    private void OnDisable()
    {
        TATEModeManager.OnModeChanged -= OnModeChanged;
    }

    protected virtual void OnModeChanged(bool portraitMode)
    {
        if(portraitMode)
        {
            SetTATEModePortrait();
        }
        else
        {
            SetTATEModeLandscape();
        }
    }
}
