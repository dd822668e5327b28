/*
 * Rebinds the quit key from a settings button. A press shows a prompt, blocks game input, the UI
 * event system and the escape button, then after delayOnStart lets Update poll for a key. The
 * first valid key is saved as a joystick or keyboard quit setting, shown in the label and pushed
 * to EscapeButton. After delayOnEnd the blocks are lifted and this button is reselected. The two
 * flags keep these phases in order, so presses during either phase are ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonOutput_MapKey : ButtonOutput
{
    [Header("Button Extension Settings")] [SerializeField]
    private float delayOnStart = 0.25f;

    [SerializeField] private float delayOnEnd = 1f;
    [SerializeField] private Text label;

    [SerializeField] private string pressNewButtonToken = "BUTTON_LABEL_ChangeQuitButton_PressNew";
    [SerializeField] private string newButtonToken = "BUTTON_LABEL_ChangeQuitButton_NewButton";
    [SerializeField] private string newKeyToken = "BUTTON_LABEL_ChangeQuitButton_NewKey";

    [SerializeField] private FlashComponent labelFlash;

    /// <summary>
    /// True only between the start delay and the first valid key; Update does nothing while it is
    /// false.
    /// </summary>
    private bool lookingForInput;
    private bool waitingBeforeReActive;
    private CheckKeyPressForInvalid keyChecker;
    /// <summary>
    /// Cached because a deactivated EventSystem may no longer be returned by EventSystem.current,
    /// and ReActiveCoroutine needs this reference to switch it back on.
    /// </summary>
    private GameObject eventSystem;

    private void Awake()
    {
        keyChecker = GetComponent<CheckKeyPressForInvalid>();
    }

    public override void OnButtonPressed()
    {
        if (waitingBeforeReActive || lookingForInput)
        {
            return;
        }

        label.text = I2.Loc.LocalizationManager.GetTranslation(pressNewButtonToken);
        InputManager.SetInputAllowed(false);
        eventSystem = EventSystem.current.gameObject;
        eventSystem.SetActive(false);
        EscapeButton.temporarilyBlock = true;
        StartCoroutine(StartLookingCoroutine());
    }

    private void Update()
    {
        if (lookingForInput)
        {
            KeyCode foundCode = keyChecker.ValidKey(true, false, true, true);
            if (foundCode != KeyCode.None)
            {
                string keyName = foundCode.ToString();

                // Joystick bindings are told apart by the enum name: KeyCode.JoystickButton3 goes
                // to the joystick setting, KeyCode.Q to the key setting; either way '##' in the
                // label text is replaced by that name.
                if (keyName.Contains("Joystick"))
                {
                    Preferences.instance.SetQuitKeySettingJoystick(keyName);
                    string labelString =
                        I2.Loc.LocalizationManager.GetTranslation(newButtonToken);
                    labelString = labelString.Replace("##", keyName);
                    label.text = labelString;
                }
                else
                {
                    Preferences.instance.SetQuitKeySettingKey(keyName);
                    string labelString = I2.Loc.LocalizationManager.GetTranslation(newKeyToken);
                    labelString = labelString.Replace("##", keyName);
                    label.text = labelString;
                }

                EscapeButton.instance.SetNewKeyCodes();
                labelFlash.StartFlashing();

                lookingForInput = false;
                waitingBeforeReActive = true;
                StartCoroutine(ReActiveCoroutine());
            }
        }
    }

    private IEnumerator StartLookingCoroutine()
    {
        yield return new WaitForSeconds(delayOnStart);
        lookingForInput = true;
    }

    private IEnumerator ReActiveCoroutine()
    {
        yield return new WaitForSeconds(delayOnEnd);
        EscapeButton.temporarilyBlock = false;
        InputManager.SetInputAllowed(true);

        eventSystem.SetActive(true);

        EventSystem.current.SetSelectedGameObject(gameObject);
        waitingBeforeReActive = false;
    }
}
