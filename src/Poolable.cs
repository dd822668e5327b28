/*
 * Base class for pooled objects. It tracks whether it is spawned and logs an error on a repeated
 * spawn or despawn, but still applies the change. ReturnToPool hands the object back to the pooler
 * set by SetObjectPool.
 */
using UnityEngine;

public class Poolable : MonoBehaviour
{
    protected ObjectPooler pool;
    [SerializeField]
    private PoolObjectType poolObjectType;

    private bool spawned = false;

    public void SetObjectPool(ObjectPooler op)
    {
        pool = op;
    }

    public virtual void OnSpawned()
    {
        if (spawned == true)
        {
            Debug.LogError(gameObject.name + " - already spawned");
        }
        spawned = true;
    }

    public virtual void OnDespawned()
    {
        if (spawned == false)
        {
            Debug.LogError(gameObject.name + " - already despawned");
        }
        spawned = false;
    }

    public virtual void ReturnToPool()
    {
        pool.DespawnObjectToPool(this);
    }

    public PoolObjectType GetPoolObjectType()
    {
        return poolObjectType;
    }
}
