/*
 * After each frame's updates, copies the actual window mode into the stored full-screen preference
 * when the two differ. It skips one frame whenever Preferences has flagged that it changed the
 * setting itself.
 */
using UnityEngine;

public class FullScreenTracker : MonoBehaviour {
	
    void LateUpdate()
    {
        if (Preferences.changedFullScreenSettingThisFrame)
        {
            Preferences.changedFullScreenSettingThisFrame = false;
            return;
        }

        if (Screen.fullScreen != Preferences.instance.GetFullScreenSetting())
        {
            Preferences.instance.UpdateFullScreenSettingToMatchApplication();
            return;
        }
    }
}
