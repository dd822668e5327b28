/*
 * Decides in Awake whether its object survives, using two stages set in the inspector. The first
 * stage picks the action for the current platform: forceDestroy destroys the object, forceKeep
 * keeps it and ends there, and keepAndContinueChecking moves on. The second stage uses
 * actionIfSpecialEvent only in a special-event build, and there only forceDestroy has an effect.
 * It reads App.instance, so App's Awake must have run first.
 */
using UnityEngine;

public class DestroyByPlatform : MonoBehaviour {
    
    [Header("1st check")]
    [SerializeField] private ActionOnCheck actionIfStandalone;
    [SerializeField] private ActionOnCheck actionIfMobileStandalone;
    [SerializeField] private ActionOnCheck actionIfMobileStore;
    [SerializeField] private ActionOnCheck actionIfSteam;
    [SerializeField] private ActionOnCheck actionIfWebPlayer;
    [SerializeField] private ActionOnCheck actionIfArcade;
    [SerializeField] private ActionOnCheck actionIfNintendoSwitch;
    [SerializeField] private ActionOnCheck actionIfKartridge;

    [Header("2nd check")]
    [SerializeField] private ActionOnCheck actionIfSpecialEvent;

    /// <summary>
    /// Unity stores these as ints in scenes and prefabs, so the numeric values must stay fixed to
    /// keep saved choices meaning the same thing.
    /// </summary>
    private enum ActionOnCheck
    {
        keepAndContinueChecking = 0,
        forceKeep = 1,
        forceDestroy = 2
    }

    private void Awake()
    {
        ActionOnCheck firstResult;
        ActionOnCheck secondResult;

        firstResult = CheckForPlatform();

        switch(firstResult)
        {
            case ActionOnCheck.forceDestroy:
                DestroyObject();
                break;

            case ActionOnCheck.forceKeep:
                break;

            case ActionOnCheck.keepAndContinueChecking:
            default:
                // Example: on Steam set to keepAndContinueChecking, a special-event build whose
                // actionIfSpecialEvent is forceDestroy still destroys the object.
                secondResult = CheckForSpecialEvent();
                switch (secondResult)
                {
                    case ActionOnCheck.forceDestroy:
                        DestroyObject();
                        break;

                    // At this stage forceKeep and keepAndContinueChecking both just keep the
                    // object.
                    case ActionOnCheck.forceKeep:

                    case ActionOnCheck.keepAndContinueChecking:
                        break;
                }
                break;
        }
    }

    private ActionOnCheck CheckForPlatform()
    {
        switch(App.instance.appConfig.platform)
        {
            case Platform.Standalone:
                return actionIfStandalone;

            case Platform.MobileStandalone:
                return actionIfMobileStandalone;

            case Platform.MobileStore:
                return actionIfMobileStore;

            case Platform.Steam:
                return actionIfSteam;

            case Platform.WebPlayer:
                return actionIfWebPlayer;

            case Platform.Arcade:
                return actionIfArcade;

            case Platform.NintendoSwitch:
                return actionIfNintendoSwitch;

            case Platform.Kartridge:
                return actionIfKartridge;

            // An unlisted platform logs an error and is treated as keepAndContinueChecking, so
            // only the special-event stage can remove the object.
            default:
                Debug.LogError("DestroyByPlatform doesn't account for " + App.instance.appConfig.platform);
                return ActionOnCheck.keepAndContinueChecking;
        }
    }

    private ActionOnCheck CheckForSpecialEvent()
    {
        if (App.IsSpecialEventBuild())
        {
            return actionIfSpecialEvent;
        }
        else
        {
            return ActionOnCheck.keepAndContinueChecking;
        }
    }

    private void DestroyObject()
    {
        // Destroy takes effect later in the frame, unlike the DestroyImmediate in
        // DestroyByLanguage.
        Destroy(gameObject);
    }
}
