/*
 * Keeps a static attract-mode mute flag, loaded from player preferences in Awake and flipped by
 * the configured keyboard hotkey. Each toggle saves the flag as 1 or 0, then stops all jukebox
 * music or restarts the main track.
 */
using UnityEngine;

public class MuteAttractMode : MonoBehaviour
{
	public static MuteAttractMode instance;

    public static bool muteAttractMode;

	private const string mutePlayerPrefKey = "MuteAttractMode";

	private void Awake()
	{
		instance = this;

		// Check player preferences on whether we start with or without music
		if (PlayerPrefs.GetInt(mutePlayerPrefKey, 0) == 1)
		{
			muteAttractMode = true;
		}
		else
		{
			muteAttractMode = false;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(App.instance.arcadeConfig.hotkey_ToggleMuteAttractMode_Keyboard))
		{
			ToggleMuteAttractMode();
		}
	}

	private void ToggleMuteAttractMode()
	{
		muteAttractMode = !muteAttractMode;

		Debug.Log("Mute Attract Mode = " + muteAttractMode);

		int mutePrefValue;
		if (muteAttractMode)
		{
			mutePrefValue = 1;
		} else {
			mutePrefValue = 0;
		}

		PlayerPrefs.SetInt(mutePlayerPrefKey, mutePrefValue);
		App.SavePlayerPrefs();

		// This runs after the preference is saved and relies on Jukebox.reference having been set.
		ToggleMusic();

	}

	private void ToggleMusic()
	{
		if (muteAttractMode)
		{
			Jukebox.reference.StopAll();
		}
		else
		{
			Jukebox.reference.PlayMain(0f);
		}
	}
}
