using UnityEngine;

/// <summary>
/// Put this on a scene, This will equip it with various sound " pickers" that audio files can be easily played through
/// </summary>
public class AudioPlayer : MonoBehaviour
{

	public static float defaultPitchVariance = 0.1f;

	[SerializeField] private float speechPitchVariance = 0.1f;

	public static AudioPlayer instance;

	[SerializeField] private AudioSource cAudioSourceNormal;
	[SerializeField] private AudioSource cAudioSourceNormal_ConstantPitch;

	[SerializeField] private AudioSource cAudioSourceDucked;
	[SerializeField] private AudioSource cAudioSourceDucked_ConstantPitch;

	[SerializeField] private AudioSource cAudioSourceSpeech;

	[Header("Common AudioClips")]
	public AudioClip menuMove;
	public AudioClip menuSelect;
	public AudioClip menuBack;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The pitch will be retrieved using secondary function
	/// </summary>
	public static void PlaySoundEffectNormal(AudioClip clip, float pitchVariance = 0f)
	{
		if (pitchVariance == 0.0f)
		{
			instance.cAudioSourceNormal_ConstantPitch.PlayOneShot(clip);
		} else {
			instance.cAudioSourceNormal.pitch = GetPitch(pitchVariance);
			instance.cAudioSourceNormal.PlayOneShot(clip);
		}
	}

	public static void PlaySoundEffectDucked(AudioClip clip, float pitchVariance)
	{
		if (pitchVariance == 0.0f)
		{
			instance.cAudioSourceDucked_ConstantPitch.PlayOneShot(clip);
		} else {
			instance.cAudioSourceDucked.pitch = GetPitch(pitchVariance);
			instance.cAudioSourceDucked.PlayOneShot(clip);
		}
	}

	public static void PlaySoundEffectSpeech(AudioClip clip)
	{
		instance.cAudioSourceSpeech.pitch = GetPitch (instance.speechPitchVariance);
		instance.cAudioSourceSpeech.PlayOneShot(clip);
	}

	/// <summary>
	/// Returns the pitch value based on the generic variance
	/// </summary>
	static float GetPitch(float pitchVariance)
	{
		if (pitchVariance == 0.0f)
		{
			return 1.0f;
		}

		return 1.0f + Random.Range (-pitchVariance, pitchVariance);
	}

}
