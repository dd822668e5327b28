/*
 * Invokes a UnityEvent when any input arrives, either on press or on release depending on
 * checkKeyDown. Awake chooses which sources to poll from the platform: keys and joysticks through
 * CheckKeyPressForInvalid, the first touch, or, on arcade, only joystick button 0 and space.
 * Update checks the sources in that order and fires at most once per frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class GenericAnyInput : MonoBehaviour
{
    [SerializeField]
    private bool checkKeyDown = false;
    [SerializeField]
    private CheckKeyPressForInvalid cKeyChecker = null;
    [SerializeField]
    private UnityEvent eventOnInput = null;

    private bool checkKeys;
    private bool checkTouch;
    private bool checkArcade;

    public static GenericAnyInput instance;

    private void Awake()
    {
        instance = this;
        Platform platform = App.instance.appConfig.platform;

        switch (platform)
        {
            // Nintendo Switch is listed in both switches, so it polls keys and touch. Any other
            // unlisted platform except Arcade polls nothing.
            case Platform.Standalone:
            case Platform.Steam:
            case Platform.WebPlayer:
            case Platform.NintendoSwitch:
            case Platform.Kartridge:
                checkKeys = true;
                break;
        }

        switch (platform)
        {
            case Platform.MobileStandalone:
            case Platform.MobileStore:
            case Platform.NintendoSwitch:
                checkTouch = true;
                break;
        }

        if (platform == Platform.Arcade)
        {
            checkArcade = true;
        }
    }

    private void Update()
    {
        CheckInput();
    }

    private void CheckInput()
    {
        if (checkKeys == true)
        {
            // Every filter is passed false, so arrow keys, the quit keys and the left mouse button
            // all count as input.
            if ((cKeyChecker.ValidKey(checkKeyDown, false, false, false) != KeyCode.None))
            {
                SomethingPressed();
                return;
            }
        }

        if (checkTouch == true && Input.touchCount > 0)
        {
            if ((checkKeyDown == true && Input.GetTouch(0).phase == TouchPhase.Began)
                || (checkKeyDown == false && Input.GetTouch(0).phase == TouchPhase.Ended))
            {
                SomethingPressed();
                return;
            }
        }

        if (checkArcade == true)
        {
            if ((checkKeyDown == true && (Input.GetKeyDown("joystick button 0") || Input.GetKeyDown("space")))
                || (checkKeyDown == false && (Input.GetKeyUp("joystick button 0") || Input.GetKeyUp("space"))))
            {
                SomethingPressed();
                return;
            }
        }
    }

    void SomethingPressed()
    {
        eventOnInput.Invoke();
    }
}
