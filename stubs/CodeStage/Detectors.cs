/*
 * Plain stand-in of the anti-cheat toolkit's detectors. Each holds its detection event, wired as
 * in the inspector, and invokes it once when it detects, then stops. The cheat tools they catch
 * (an injected assembly, a speed hack, a memory editor) can't run here, so they detect nothing by
 * themselves: the host's key command `cheat injection|speedhack|obscured` stands in for running
 * such a tool against the game and calls Detect on each live detector of that kind.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CodeStage.AntiCheat.Detectors
{
    public abstract class Detector : MonoBehaviour
    {
        public UnityEvent detectionEvent = new UnityEvent();

        public void Detect()
        {
            if (isActiveAndEnabled)
            {
                enabled = false;
                detectionEvent.Invoke();
            }
        }
    }

    public class InjectionDetector : Detector
    {
    }

    public class SpeedHackDetector : Detector
    {
    }

    public class ObscuredCheatingDetector : Detector
    {
    }
}
