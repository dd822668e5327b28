/*
 * Two public methods whose empty bodies change nothing when called.
 */
using UnityEngine;

public class ScreenRotationLock : MonoBehaviour
{
    public void LockScreenOrientation()
    {
    }

    public void UnlockScreenOrientation()
    {
    }
}
