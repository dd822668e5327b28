/*
 * Lets the configured quit key or quit joystick button press a chosen Button, or else notify a
 * ButtonOutput. Key codes are parsed from Preferences on Awake and on enable, and SetNewKeyCodes
 * must be called again after those preferences change. The static temporarilyBlock flag stops
 * every instance from reacting.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeButton : MonoBehaviour
{
    public static EscapeButton instance;

    [SerializeField]
    private ButtonOutput output;
    [SerializeField]
    private Button buttonToPress;

    private KeyCode kcButton;
    private KeyCode kcJoystick;

    public static bool temporarilyBlock = false;

    private void Awake()
    {
        instance = this;
        SetNewKeyCodes();
    }

    private void OnEnable()
    {
        instance = this;
        SetNewKeyCodes();
    }

    private void Update()
    {
        if (temporarilyBlock == true)
        {
            return;
        }

        // Each active instance reclaims the static reference in its Update, so with several
        // active, the last one to update in a frame holds it.
        if (instance != this)
        {
            instance = this;
        }

        if (Input.GetKeyDown(kcButton) == true)
        {
            PressQuitButton();
        }
        else if (Input.GetKeyDown(kcJoystick) == true)
        {
            PressQuitButton();
        }
    }

    public void SetNewKeyCodes()
    {
        kcButton = (KeyCode)System.Enum.Parse(typeof(KeyCode), Preferences.instance.settingQuitKey);
        kcJoystick = (KeyCode)System.Enum.Parse(typeof(KeyCode), Preferences.instance.settingQuitJoystick);
    }

    void PressQuitButton()
    {
        if (enabled == false
            || gameObject.activeInHierarchy == false)
        {
            return;
        }

        // The Button takes priority; output is used only when no Button is assigned.
        if (buttonToPress != null)
        {
            buttonToPress.onClick.Invoke();
        }
        else if (output != null)
        {
            output.OnButtonPressed();
        }
    }
}
