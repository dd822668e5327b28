/*
 * Plain stand-in of the Unity engine for this project: coroutines and their yield instructions.
 * A coroutine runs to its first yield at once; null resumes next frame, WaitForSeconds by game
 * time, a Coroutine when that one ends, and a nested IEnumerator runs in place.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped;
        internal bool done;
        int resumeFrame;
        float resumeTime;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Wait(object instruction)
        {
            resumeFrame = Engine.Frame + 1;
            resumeTime = 0f;
            waitFor = instruction as Coroutine;
            if (instruction is WaitForSeconds wait)
            {
                resumeTime = Time.time + wait.seconds;
            }
        }

        internal bool Ready()
        {
            if (done)
            {
                return false;
            }
            if (stopped || owner.destroyed)
            {
                return true;
            }
            if (waitFor != null && !waitFor.done)
            {
                return false;
            }
            return Engine.Frame >= resumeFrame && Time.time + 0.0001f >= resumeTime;
        }
    }
}
