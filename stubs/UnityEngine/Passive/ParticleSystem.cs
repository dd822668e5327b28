/*
 * Plain stand-in of the Unity engine for this project: ParticleSystem. No particle is simulated or
 * drawn, so particleCount is 0. Play makes it alive for main.duration seconds of game time (for
 * ever if main.loop) or until Stop; with main.playOnAwake it plays each time it is enabled and it
 * stops when disabled. main.startColor is kept.
 */
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get { return system.mainDuration; }
                set { system.mainDuration = value; }
            }

            public bool loop
            {
                get { return system.mainLoop; }
                set { system.mainLoop = value; }
            }

            public bool playOnAwake
            {
                get { return system.mainPlayOnAwake; }
                set { system.mainPlayOnAwake = value; }
            }

            public Color startColor
            {
                get { return system.mainStartColor; }
                set { system.mainStartColor = value; }
            }
        }

        public struct Particle
        {
            public Color color;
        }

        float mainDuration = 1f;
        bool mainLoop;
        bool mainPlayOnAwake = true;
        Color mainStartColor = Color.white;

        [NonSerialized] bool playing;
        [NonSerialized] float stopTime;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying
        {
            get { return playing && (mainLoop || Time.time < stopTime); }
        }

        public int particleCount
        {
            get { return 0; }
        }

        public void Play()
        {
            playing = true;
            stopTime = Time.time + mainDuration;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Clear()
        {
        }

        public bool IsAlive()
        {
            return isPlaying;
        }

        public int GetParticles(Particle[] particles)
        {
            return 0;
        }

        public void SetParticles(Particle[] particles, int size)
        {
        }

        void OnEnable()
        {
            if (mainPlayOnAwake)
            {
                Play();
            }
        }

        void OnDisable()
        {
            Stop();
        }
    }
}
