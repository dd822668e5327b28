/*
 * A sub-bullet that deactivates itself and reports to its parent bullet instead of returning to
 * the pool. It is put back at its original local offset each time the parent spawns.
 */
using UnityEngine;

public class PlayerBulletChild : PlayerBullet
{
    [SerializeField]
    private PlayerBullet parentBullet;

    private Vector3 initialLocalPosition;

    private Transform mTransform;

    private void Awake()
    {
        this.mTransform = this.transform;
        // Recorded once so Initialise can undo any movement from an earlier use.
        this.initialLocalPosition = this.mTransform.localPosition;
    }

    public void Initialise()
    {
        this.mTransform.localPosition = this.initialLocalPosition;
    }

    public override void DespawnBullet()
    {
        this.ReportDeactivationToParent();
        this.gameObject.SetActive(false);
    }

    public void ReportDeactivationToParent()
    {
        this.parentBullet.ChildDeactivated(this);
    }
}
