/*
 * A pooled bullet that may hold child bullets. Spawning resets and reactivates every child, and
 * the parent returns itself to the pool once each child has reported being deactivated.
 */
using UnityEngine;

public class PlayerBullet : Poolable
{
    [SerializeField]
    private PlayerBulletChild[] childBullets;

    private int childrenDeactivated;

    public override void OnSpawned()
    {
        base.OnSpawned();

        this.childrenDeactivated = 0;

        for (int i = 0; i < this.childBullets.Length; i++)
        {
            this.childBullets[i].Initialise();
            this.childBullets[i].gameObject.SetActive(true);
        }
    }

    public virtual void DespawnBullet()
    {
        this.ReturnToPool();
    }

    public void ChildDeactivated(PlayerBulletChild bullet)
    {
        this.childrenDeactivated++;

        // With three children, the third report returns the parent; the counter is reset on the
        // next spawn.
        if (this.childrenDeactivated >= this.childBullets.Length)
        {
            this.ReturnToPool();
        }
    }
}
