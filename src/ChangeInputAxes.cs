/*
 * Copies axis and button names from the chosen platform config into a StandaloneInputModule, so UI
 * navigation follows the platform's mapping. It does this in Awake, on every enable, and whenever
 * TATEModeManager reports a mode change. It subscribes to that event in OnEnable and unsubscribes
 * in OnDisable.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeInputAxes : MonoBehaviour
{
    [SerializeField]
    private StandaloneInputModule standaloneInputModule;
    [SerializeField]
    private EventSystem eventSystem;

    private void Awake()
    {
        SetInputs();
    }

    private void OnEnable()
    {
        TATEModeManager.OnModeChanged += ChangedTATE;
        SetInputs();
    }

    private void OnDisable()
    {
        TATEModeManager.OnModeChanged -= ChangedTATE;
    }

    private void ChangedTATE(bool portraitMode)
    {
        SetInputs();
    }

    private void SetInputs()
    {
        // In portrait mode with inversion turned on, the horizontal and vertical axis names are
        // swapped, so directions on the rotated screen match the stick. Submit and cancel are set
        // the same way in both cases.
        if (TATEModeManager.IsPortraitMode() && App.instance.chosenPlatformConfig.invertDirectionsInTATEMode)
        {
            standaloneInputModule.horizontalAxis = App.instance.chosenPlatformConfig.verticalAxis;
            standaloneInputModule.verticalAxis = App.instance.chosenPlatformConfig.horizontalAxis;
        }
        else
        {
            standaloneInputModule.horizontalAxis = App.instance.chosenPlatformConfig.horizontalAxis;
            standaloneInputModule.verticalAxis = App.instance.chosenPlatformConfig.verticalAxis;
        }

        standaloneInputModule.submitButton = App.instance.chosenPlatformConfig.submitButton;
        standaloneInputModule.cancelButton = App.instance.chosenPlatformConfig.cancelButton;
    }
}
