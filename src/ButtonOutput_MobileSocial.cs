/*
 * Forwards a button press to the mobile store services: toggling sign-in, or opening the
 * achievements or leaderboards view, chosen per button by the serialized function value.
 */
using UnityEngine;

public class ButtonOutput_MobileSocial : ButtonOutput
{
    private enum Function
    {
        /// <summary>
        /// Matches none of the branches below, so a button left on this value does nothing when
        /// pressed.
        /// </summary>
        SELECT_ONE,
        ShowAchievements,
        ShowLeaderboards,
        SignInOrOut
    }

    [Header("Button Extension Settings")] [SerializeField]
    private Function function;

    public override void OnButtonPressed()
    {
        if (function == Function.SignInOrOut)
        {
            MobileStoreServices.instance.ToggleSignedIn();
        }
        else if (function == Function.ShowAchievements)
        {
            //Call the function to show achievements
            MobileStoreServices.instance.ShowAchievements();
            return;
        }
        else if (function == Function.ShowLeaderboards)
        {
            //Call the function to show leaderboards
            MobileStoreServices.instance.ShowLeaderboards();
            return;
        }
    }
}
