/*
 * Lets animation events play a clip at constant pitch.
 */
using UnityEngine;

public class AnimEvents_Audio : MonoBehaviour
{
	public void PlaySoundClip(AudioClip clip)
	{
		AudioPlayer.PlaySoundEffectNormal (clip, 0f);
	}

}
