/*
 * Plain stand-in of the Unity engine for this project: audio. Nothing is heard. An AudioSource
 * keeps its clip, volume and pitch and is playing from Play (or the end of PlayDelayed's delay)
 * until Stop or Pause; PlayOneShot, on an active and enabled source, records the clip as the
 * last one-shot played, and lists the sound for the host's screen until the host
 * takes the list. AudioClip is a named asset with a length; AudioListener keeps the master volume.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        bool playing;
        float playFrom;
        AudioClip oneShot;
        internal static readonly List<KeyValuePair<AudioSource, AudioClip>> oneShotsPlayed = new List<KeyValuePair<AudioSource, AudioClip>>();

        /// <summary>The one-shots played since the last call, in order, each with its source.</summary>
        public static KeyValuePair<AudioSource, AudioClip>[] TakeOneShotsPlayed()
        {
            KeyValuePair<AudioSource, AudioClip>[] sounds = oneShotsPlayed.ToArray();
            oneShotsPlayed.Clear();
            return sounds;
        }

        public bool isPlaying
        {
            get { return playing && Time.time >= playFrom; }
        }

        /// <summary>The clip PlayOneShot last played here (null if none).</summary>
        public AudioClip lastOneShot
        {
            get { return oneShot; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
            playFrom = Time.time + delay;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!isActiveAndEnabled)
            {
                return;
            }
            oneShot = clip;
            oneShotsPlayed.Add(new KeyValuePair<AudioSource, AudioClip>(this, clip));
        }
    }
}
