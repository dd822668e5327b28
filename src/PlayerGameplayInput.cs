/*
 * Turns presses from keyboard, touch or arcade controls into player actions. Awake picks which
 * sources to poll based on the platform, and CheckInput reacts to at most one press per frame.
 * SomethingPressed starts the game on the first press and switches and shoots on every later one.
 */
using UnityEngine;

public class PlayerGameplayInput : MonoBehaviour
{
    public static PlayerGameplayInput instance;

    [SerializeField]
    private Player cPlayer;

    [SerializeField]
    private CheckKeyPressForInvalid cKeyChecker;

    private bool started;

    private bool checkKeys;
    private bool checkTouch;
    private bool checkArcade;

    private void Awake()
    {
        instance = this;

        Platform platform = App.instance.appConfig.platform;

        // Keys are polled on every platform; touch and arcade polling are added only on their own
        // platforms.
        this.checkKeys = true;

        if (platform == Platform.MobileStandalone || platform == Platform.MobileStore || platform == Platform.NintendoSwitch)
        {
            this.checkTouch = true;
        }

        if (platform == Platform.Arcade)
        {
            this.checkArcade = true;
        }
    }

    void Update()
    {
        this.CheckInput();
    }

    private void CheckInput()
    {
        if (this.checkKeys)
        {
            // Desktop
            if (Input.GetButtonDown(App.instance.chosenPlatformConfig.shootButton))
            {
                this.SomethingPressed();
                return;
            }
            else if (this.cKeyChecker.ValidKey(true, false, false, false) != KeyCode.None)
            {
                this.SomethingPressed();
                return;
            }
        }

        if (this.checkTouch)
        {
            // Mobile
            if (Input.touchCount > 0)
            {
                // Only the first touch in its Began phase counts, so holding a finger does not
                // repeat the action.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    this.SomethingPressed();
                    return;
                }
            }
        }

        if (this.checkArcade)
        {
            if (Input.GetKeyDown("joystick button 0") || Input.GetKeyDown("space") == true)
            {
                this.SomethingPressed();
            }
        }
    }

    private void SomethingPressed()
    {
        // Ignores presses once the component is disabled, as KillPlayer does, or once the object
        // is inactive.
        if (!this.enabled || !this.gameObject.activeInHierarchy) { return; }

        if (this.started)
        {
            this.cPlayer.SwitchNShoot(true, true);
        }
        else
        {
            this.started = true;
            GameController.instance.StartGame();
            // The opening press fires without reversing direction.
            this.cPlayer.SwitchNShoot(false, true);
        }
    }
}
