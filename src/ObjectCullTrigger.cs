/*
 * Removes objects that enter this trigger, chosen by tag and by per-trigger flags, and counts each
 * one as missed in Stats unless the trigger is marked for the title screen. Bullets go back
 * through their own despawn, and powerups are reported to GameController before they are
 * destroyed. Shields are destroyed, and enemies are either destroyed as a missed shield or
 * returned to their pool.
 */
using UnityEngine;

public class ObjectCullTrigger : MonoBehaviour
{
    [SerializeField]
    private bool preventStatsForTitleScreen;

    [SerializeField]
    private bool cullBullets;

    [SerializeField]
    private bool cullEnemies;

    [SerializeField]
    private bool cullPowerups;

    [SerializeField]
    private bool cullShields;

    [SerializeField]
    private bool enemyCullCountsAsShieldMissed;

    void OnTriggerEnter(Collider collider)
    {
        // The branches are tested in order, and only the first matching one runs.
        if (this.cullBullets && collider.CompareTag("Bullet"))
        {
            if (!this.preventStatsForTitleScreen)
            {
                Stats.instance.statBulletsMissed++;
            }
            this.DespawnBullet(collider.gameObject);
        }
        else if (this.cullPowerups && collider.CompareTag("Powerup"))
        {
            // Reported before Destroy, so the position is still read from a live object.
            GameController.instance.MissedPowerup(collider.transform.position.x);
            if (!this.preventStatsForTitleScreen)
            {
                Stats.instance.statPowerupsMissed++;
            }
            this.CullObject(collider.gameObject);
        }
        else if (this.cullShields && collider.CompareTag("Shield"))
        {
            if (!this.preventStatsForTitleScreen)
            {
                Stats.instance.statShieldsMissed++;
            }
            this.CullObject(collider.gameObject);
        }
        else if (this.cullEnemies && collider.CompareTag("Enemy"))
        {
            // When set, the enemy counts against shields and is destroyed; otherwise it goes back
            // to its pool with no stat change.
            if (this.enemyCullCountsAsShieldMissed)
            {
                if (!this.preventStatsForTitleScreen)
                {
                    Stats.instance.statShieldsMissed++;
                }
                this.CullObject(collider.gameObject);
            }
            else
            {
                this.DespawnPoolObject(collider.gameObject);
            }
        }
    }

    private void CullObject(GameObject obj)
    {
        Destroy(obj);
    }

    private void DespawnPoolObject(GameObject obj)
    {
        obj.GetComponent<Poolable>().ReturnToPool();
    }

    private void DespawnBullet(GameObject obj)
    {
        obj.GetComponent<PlayerBullet>().DespawnBullet();
    }
}
