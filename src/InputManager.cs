/*
 * Sets up the menu on Start: it registers the static instance, opens the initial page if
 * MenuPageManager provides one, records initialSelection as the previous icon, and turns input on.
 * The static allowInput flag is shared through SetInputAllowed.
 */
using DigitalRuby.ThunderAndLightning;
using Rewired;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager instance;

    [Header("References")]
    [SerializeField]
    private AudioClip soundEffect;
    public CheckKeyPressForInvalid cKeyChecker;

    public ButtonObject initialSelection;

    private ButtonObject currentIcon;
    private ButtonObject previousIcon;
    private ButtonObject nextIcon;
    private ButtonObject objectToActivate;
    // Input

    public static bool allowInput = true;

    private Camera cam;
    private LayerMask uiLayerMask;

    // Setup

    private void Start()
    {
        instance = this;

        MenuPage p = MenuPageManager.instance.GetInitialPage();
        if (p != null)
        {
            MenuPageManager.instance.ChangePage(p);
        }

        // A missing initial selection only logs an error; input is still enabled afterwards.
        if (initialSelection != null)
        {
            previousIcon = initialSelection;
        }
        else
        {
            Debug.LogError("InputManager's InitialSelection is null.");
        }
        SetInputAllowed(true);
    }

    public static void SetInputAllowed(bool allowed)
    {
        allowInput = allowed;
    }
}
