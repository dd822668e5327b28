/*
 * A plain stand-in of the camera-shake plug-in's CameraShake component for this project. It sits
 * on a camera; each shake moves the camera's transform.localPosition by a random offset (up to
 * distance times the amount on each axis) that is picked anew at each step and shrinks by the
 * decay at each step. Shakes started while others run add their offsets to them. When every shake
 * has run out of steps or died away, or CancelShake is called, the camera is put back where it
 * was. A step lasts distance / speed seconds of game time; steps shorter than a frame are counted,
 * but one offset a frame is shown. ShakeAll gives every enabled CameraShake a short shake from its
 * serialized settings, and CancelAllShakes stops them all. Only the position is moved: the
 * rotation amount, the eighth argument and the time-scale flag are accepted and change nothing,
 * and there is one shake type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public enum ShakeType
        {
            CameraMatrix
        }

        [SerializeField] private int numberOfShakes = 6;
        /// <summary>
        /// The largest offset on each axis of a ShakeAll shake, as a fraction of the distance.
        /// </summary>
        public Vector3 shakeAmount = new Vector3(1f, 1f, 0f);
        [SerializeField] private float distance = 0.1f;
        [SerializeField] private float speed = 3f;
        [SerializeField] private float decay = 0.2f;

        private class ShakeState
        {
            public Vector3 amount;
            public float distance;
            public float decay;
            public float stepDuration;
            public int stepsLeft;
            public float timer;
            public Vector3 offset;
        }

        private static readonly List<CameraShake> enabledShakes = new List<CameraShake>();

        private readonly List<ShakeState> shakes = new List<ShakeState>();
        private Vector3 restPosition;

        public static void ShakeAll()
        {
            foreach (CameraShake shake in enabledShakes.ToArray())
            {
                if (shake == null)
                {
                    enabledShakes.Remove(shake);
                    continue;
                }
                shake.Shake(ShakeType.CameraMatrix, shake.numberOfShakes, shake.shakeAmount, new Vector3(0f, 0f, 0f),
                    shake.distance, shake.speed, shake.decay);
            }
        }

        public static void CancelAllShakes()
        {
            foreach (CameraShake shake in enabledShakes.ToArray())
            {
                if (shake == null)
                {
                    enabledShakes.Remove(shake);
                    continue;
                }
                shake.CancelShake();
            }
        }

        public void Shake(ShakeType type, int numberOfSteps, Vector3 amount, Vector3 rotationAmount, float shakeDistance,
            float shakeSpeed, float shakeDecay, float eighthArgument = 1f, bool scaledTime = true)
        {
            if (shakes.Count == 0)
            {
                restPosition = transform.localPosition;
            }
            ShakeState state = new ShakeState();
            state.amount = amount;
            state.distance = shakeDistance;
            state.decay = shakeDecay < 0f ? 0f : (shakeDecay > 1f ? 1f : shakeDecay);
            state.stepDuration = shakeSpeed > 0f ? shakeDistance / shakeSpeed : 0f;
            state.stepsLeft = numberOfSteps;
            shakes.Add(state);
            Step(state, 1);
            ApplyOffsets();
        }

        public void CancelShake()
        {
            if (shakes.Count == 0)
            {
                return;
            }
            shakes.Clear();
            transform.localPosition = restPosition;
        }

        private void OnEnable()
        {
            enabledShakes.Add(this);
        }

        private void OnDisable()
        {
            enabledShakes.Remove(this);
            CancelShake();
        }

        private void Update()
        {
            if (shakes.Count == 0)
            {
                return;
            }
            foreach (ShakeState state in shakes.ToArray())
            {
                state.timer += Time.deltaTime;
                if (state.stepDuration <= 0f)
                {
                    Step(state, 1);
                }
                else if (state.timer >= state.stepDuration)
                {
                    int steps = (int)(state.timer / state.stepDuration);
                    state.timer -= steps * state.stepDuration;
                    Step(state, steps);
                }
            }
            ApplyOffsets();
        }

        // Draws the shake's next offset, or ends the shake when its steps are used up or its offset
        // has died away.
        private void Step(ShakeState state, int steps)
        {
            if (state.stepsLeft <= 0 || state.distance < 0.0001f)
            {
                shakes.Remove(state);
                return;
            }
            state.stepsLeft -= steps;
            state.offset = new Vector3(
                Random.Range(-1f, 1f) * state.amount.x,
                Random.Range(-1f, 1f) * state.amount.y,
                Random.Range(-1f, 1f) * state.amount.z) * state.distance;
            state.distance *= (float)System.Math.Pow(1f - state.decay, steps);
        }

        private void ApplyOffsets()
        {
            Vector3 offset = new Vector3(0f, 0f, 0f);
            foreach (ShakeState state in shakes)
            {
                offset = offset + state.offset;
            }
            transform.localPosition = restPosition + offset;
        }
    }
}
