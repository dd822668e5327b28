/*
 * Returns to the title scene if the timer set by StartTimer runs out before CancelTimer disables
 * the component.
 */
using UnityEngine;

public class TimeoutReturnToTitle : MonoBehaviour
{
    [SerializeField]
    private float timeoutDuration = 30f;

    private float timeoutTime;

    private bool timedOut;

    public void StartTimer()
    {
        this.timeoutTime = Time.time + this.timeoutDuration;
        this.enabled = true;
    }

    public void CancelTimer()
    {
        this.enabled = false;
    }

    private void Update()
    {
        if (!this.timedOut && Time.time >= this.timeoutTime)
        {
            this.Timeout();
        }
    }

    private void Timeout()
    {
        Debug.Log("Timeout!");

        // Set before loading so Update cannot start the fade and wipe a second time; it is never
        // cleared.
        this.timedOut = true;

        Jukebox.reference.FadeOutMain(0.5f);
        ScreenWipe.instance.StartScreenWipeThenLoadLevel("Title");
    }
}
