/*
 * Drives a main and a boss MusicPlayer from the jukebox preference, where 0 means off and 1 means
 * on. Start loads the setting. Only when it is above zero does Start give both players their
 * clips, and it may then start the main track after a delay. The play, pause and fade calls return
 * early while the setting is 0. StopAll has no such check, so it can always silence both players.
 */
using UnityEngine;

public class Jukebox : MonoBehaviour
{
    public static Jukebox reference;

	public bool preventPlayIfAttractModeMuted;

	[SerializeField]
	private float delayBeforeMusic;

	[SerializeField]
	private bool playOnStart = true;

	[Header("Music Tracks")]
	[SerializeField]
	private AudioClip music;
    [SerializeField]
    private AudioClip bossMusic;

    [Header("Sources")]
    [SerializeField]
	private MusicPlayer cMusicPlayerMain;
    [SerializeField]
    private MusicPlayer cMusicPlayerBoss;

    //0 = OFF, 1 = Enabled.
    int currentSetting = 1;

	private void Start()
	{
        reference = this;

        currentSetting = Preferences.instance.GetJukeboxSetting();

		if (currentSetting > 0)
		{
			cMusicPlayerMain.Initialise(music);
			cMusicPlayerBoss.Initialise(bossMusic);

			if (playOnStart)
			{
				PlayMain(delayBeforeMusic);
			}
		}
	}

	public void SetJukebox(int newState)
	{
		currentSetting = newState;

		// For example, SetJukebox(0) stops both players at once and SetJukebox(1) starts the main
		// track with no delay. Any other value is logged but still stored, and the play methods
		// treat it as on.
		switch (currentSetting)
		{
			case 0: StopAll(); break;
			case 1: PlayMain(0f); break;
			default: Debug.LogError ("Unexpected value " + currentSetting + " used in Jukebox."); break;
		}
	}

	public void PlayMain(float playDelay)
	{
		if (currentSetting == 0)
			return;

		cMusicPlayerMain.Play (playDelay);
	}

	public void PauseMain()
	{
		if (currentSetting == 0)
			return;

		cMusicPlayerMain.Pause ();
	}

	public void FadeInMain(float fadeIn = 1f)
	{
		if (currentSetting == 0)
			return;

		cMusicPlayerMain.FadeIn (fadeIn);
	}

	public void FadeOutMain(float fadeOut = 1f)
	{
		if (currentSetting == 0)
			return;

		cMusicPlayerMain.FadeOut (fadeOut, true);
	}

    //Boss
    public void PlayBoss()
    {
        if (currentSetting == 0)
            return;

        cMusicPlayerBoss.Play();
    }

    public void FadeOutBoss(float fadeOut = 0.5f)
    {
        if (currentSetting == 0)
            return;

        cMusicPlayerBoss.FadeOut(fadeOut, false);
    }


    //Convenience
	public void StopAll(float fadeOut = 0.0f)
	{
		if (fadeOut <= 0.0f)
		{
			cMusicPlayerMain.Stop ();
            cMusicPlayerBoss.Stop();
        } else {
			// The main track fades to a pause so it can resume from the same position, while the
			// boss track fades to a full stop.
			cMusicPlayerMain.FadeOut (fadeOut, true);
            cMusicPlayerBoss.FadeOut(fadeOut, false);
        }
	}

}
