/*
 * Plain stand-in of the Unity engine for this project: Animator and Animation. Nothing moves and
 * no animation event fires. An Animator keeps the last state played, the last trigger set (until
 * reset) and its bool and int parameters; an Animation keeps the name of the last clip played
 * ("" for its default clip).
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        string state = "";
        string trigger = "";

        /// <summary>The state the code last asked to play.</summary>
        public string lastState
        {
            get { return state; }
        }

        /// <summary>The trigger last set and not reset since ("" if none).</summary>
        public string lastTrigger
        {
            get { return trigger; }
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(string stateName, int layer)
        {
            state = stateName;
        }

        public void SetTrigger(string name)
        {
            trigger = name;
        }

        public void ResetTrigger(string name)
        {
            if (trigger == name)
            {
                trigger = "";
            }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public int GetInteger(string name)
        {
            return ints.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class Animation : Behaviour
    {
        string played;

        /// <summary>The clip last played ("" for the default clip, null if never played).</summary>
        public string lastPlayed
        {
            get { return played; }
        }

        public void Play()
        {
            played = "";
        }

        public void Play(string animation)
        {
            played = animation;
        }
    }
}
