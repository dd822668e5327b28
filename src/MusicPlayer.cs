using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attach to a component to control music play
/// </summary>
public class MusicPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioSource cAudioSource;

	enum MusicState {Stopped, Playing, Paused};
	MusicState musicState;

	AudioClip music;

	public void Initialise(AudioClip musicTrack)
	{
		music = musicTrack;
		cAudioSource.clip = music;
		musicState = MusicState.Stopped;
	}

	public void Play(float playDelay = 0.0f)
	{
		if (musicState != MusicState.Playing)
		{
			//Set volume back to full
			cAudioSource.volume = 1.0f;

			if (playDelay > 0.0f)
			{
				cAudioSource.PlayDelayed(playDelay);
			} else {
				cAudioSource.Play();
			}
			musicState = MusicState.Playing;
			

		}
	}
		
	public void Pause()
	{
		if (musicState != MusicState.Paused)
		{
			cAudioSource.Pause();
			musicState = MusicState.Paused;

		}
	}

	/// <summary>
	/// Take a float value and fade the volume down to 0.0f
	/// </summary>
	/// <param name="duration">duration of fade to clear</param>
	/// <param name="keepPositionOnResume">Required for backround music that pauses and then resumes at same playback position</param>
	public void FadeOut(float duration, bool keepPositionOnResume)
	{
		MusicState targetState;
		if (keepPositionOnResume)
		{
			targetState = MusicState.Paused;
		} else {
			targetState = MusicState.Stopped;
		}

		StartCoroutine(FadeVolumeOverTime(0.0f, duration, targetState));
	}

	/// <summary>
	/// Take a float value and fade the volume up to 1.0f
	/// </summary>
	/// <param name="duration">duration of fade to full</param>
	public void FadeIn(float duration)
	{
		//If we are already here, playing at full volume, do nothing.
		if (musicState != MusicState.Playing || cAudioSource.volume < 1.0f)
		{
			cAudioSource.clip = music;

			//A fade-out still running would pause or stop the music at its end.
			StopAllCoroutines();
			StartCoroutine(FadeVolumeOverTime(1.0f, duration, MusicState.Playing));
		}
	}

	/// <summary>
	/// Stop the music instantly
	/// </summary>
	public void Stop()
	{
		cAudioSource.Stop();
		musicState = MusicState.Stopped;
	}
		
	/// <summary>
	/// Increments the volume to the desired level
	/// </summary>
	IEnumerator FadeVolumeOverTime(float fadeToVolume, float duration, MusicState targetState)
	{
		if (targetState == MusicState.Playing)
		{			
			musicState = MusicState.Playing;
			cAudioSource.Play();
		}

		float fadeTime = 0.0f;
		float startVolume = cAudioSource.volume;

		float fadeIndex;
		while (fadeTime < duration)
		{
			fadeIndex = fadeTime / duration;
			cAudioSource.volume = Mathf.Lerp(startVolume, fadeToVolume, fadeIndex);
			fadeTime += Time.deltaTime;
			yield return null;
		}

		//Set the volume exactly to the target level
		cAudioSource.volume = fadeToVolume;

		switch (targetState)
		{
			case MusicState.Stopped:
				musicState = MusicState.Stopped;
				cAudioSource.Stop();
				break;

			case MusicState.Paused:
				musicState = MusicState.Paused;
				cAudioSource.Pause();
				break;
		}


	}
}
