/*
 * Watches a pooled alien's height each frame and, once it falls to the bottom line, snaps it
 * there, stops its constant movement, plays the pause animation and starts a timer. When the timer
 * runs out it spawns a death effect from the pool, shakes the cameras, plays a sound, counts a
 * miss and returns the alien to its pool. Initialise must run on each reuse to clear the reached
 * flag and turn movement back on.
 */
using UnityEngine;
using Thinksquirrel.Utilities;

// attached to aliens, pauses them at the bottom, destroys after a time
public class AlienReachBottom : MonoBehaviour
{
    private bool reachedBottom = false;
    private float bottomHeight = -3f;
    [SerializeField] private float bottomHeightOffsetGifCapture = 1f;
    [SerializeField] private float delayAtBottom = 0.65f;
    private float expiryTime;

    [SerializeField] private Transform prefabSpawnedOnDeath;
    [SerializeField] private PoolObjectType poolObjectOnDeath;
    [SerializeField] private AudioClip soundOnDestruct;

    [SerializeField] private MoveConstantly cMoveConstantly;
    [SerializeField] private Animator cAnimator;
    [SerializeField] private Enemy cEnemy;

    private Transform mTransform;


    private void Awake ()
    {
        mTransform = transform;

        // In capture mode the line sits higher: the default -3 plus the default offset 1 gives -2.
        if (App.instance.gifCaptureMode)
        {
            bottomHeight += bottomHeightOffsetGifCapture;
        }
    }


    public void Initialise ()
    {
        reachedBottom = false;
        cMoveConstantly.enabled = true;
    }


	private void Update()
    {
        // The flag makes the bottom handling run only once; after that only the expiry check
        // applies.
        if (!reachedBottom && mTransform.position.y <= bottomHeight)
        {
            ReachedBottom();
        }
        else if (reachedBottom && Time.time >= expiryTime)
        {
            SelfDestruct();
        }
    }


    private void ReachedBottom ()
    {
        reachedBottom = true;
        transform.position = new Vector3(transform.position.x, bottomHeight, 0f);
        cMoveConstantly.enabled = false;
        cAnimator.Play("Pause");
        // With the default 0.65 delay, an alien that reaches the bottom at time 10 self-destructs
        // on the first frame at or after 10.65.
        expiryTime = Time.time + delayAtBottom;
    }


    private void SelfDestruct ()
    {
        ObjectPooler.reference.SpawnObjectFromPool(poolObjectOnDeath, transform.position);
        CameraShake.ShakeAll();
        AudioPlayer.PlaySoundEffectNormal(soundOnDestruct, AudioPlayer.defaultPitchVariance);
        Stats.instance.statMisses++;
        cEnemy.ReturnToPool();
    }
}
