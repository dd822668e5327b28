using UnityEngine;

/// <summary>
/// Use this to play an assigned audio source when object is activated, then destroy itself. Useful for Game Over Tunes.
/// </summary>
public class PlaySoundOnAwake : MonoBehaviour
{

	[SerializeField] bool preventPlayIfAttractModeMuted;

	[SerializeField]
	private AudioSource cAudioSource;

	private void Start()
	{
		if (preventPlayIfAttractModeMuted && (App.instance.appConfig.platform == Platform.Arcade) && (MuteAttractMode.muteAttractMode))
		{
			//Do not play
		} else {
			cAudioSource.Play();
			Destroy(this);
		}
	}
}
