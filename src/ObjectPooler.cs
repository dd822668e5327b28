/*
 * Keeps one queue of inactive prefab instances per PoolObjectType, so objects are reused rather
 * than created during play. Awake fills each queue to its start size and parents the copies under
 * the pooler. SpawnObjectFromPool dequeues, positions, activates and calls OnSpawned;
 * DespawnObjectToPool enqueues, calls OnDespawned and deactivates. Instances learn their pooler
 * through SetObjectPool, so Poolable.ReturnToPool routes back here.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler reference;

    [SerializeField]
    private Pool[] pools = null;
    [System.Serializable]
    public class Pool
    {
        public PoolObjectType objectType;
        public Poolable prefab;
        public int startSize = 10;
    }
    [SerializeField]
    private int topUpAmount = 0;

    private Transform mTransform;
    private Dictionary<PoolObjectType, Queue<Poolable>> poolDictionary;

    void Awake()
    {
        reference = this;
        mTransform = transform;
        poolDictionary = new Dictionary<PoolObjectType, Queue<Poolable>>();

        foreach (Pool pool in pools)
        {
            Queue<Poolable> objectPool = new Queue<Poolable>();
            // Dictionary.Add throws on a repeated key, so each entry in pools needs a distinct
            // objectType.
            poolDictionary.Add(pool.objectType, objectPool);
            AddObjectsToPool(pool, objectPool, pool.startSize);
        }
    }

    void AddObjectsToPool(Pool pool, Queue<Poolable> queue, int numberToSpawn)
    {
        for (int i = 0; i < numberToSpawn; i++)
        {
            Poolable newObject = Instantiate(pool.prefab, Vector3.zero, Quaternion.identity, mTransform);
            newObject.SetObjectPool(this);
            newObject.gameObject.SetActive(false);
            queue.Enqueue(newObject);
        }
    }

    void TopUpPool(PoolObjectType objectType)
    {
        int poolIndex = -1;
        for (int i = 0; i < pools.Length; i++)
        {
            // The first Pool entry with a matching type supplies the prefab for new copies.
            if (pools[i].objectType == objectType)
            {
                poolIndex = i;
                break;
            }
        }
        
        if (poolIndex >= 0)
        {
            AddObjectsToPool(pools[poolIndex], poolDictionary[objectType], topUpAmount);
        }
        else
        {
            Debug.LogError("Tried to top up the pool but couldn't find a pool with object type " + objectType);
        }
    }

    public Poolable SpawnObjectFromPool(PoolObjectType objectType, Vector3 spawnPos)
    {
        if (poolDictionary.ContainsKey(objectType) == false)
        {
            Debug.LogError("<color=red><b>Pool with ObjectType " + objectType + " doesn't exist.</b></color>");
            return null;
        }

        // An empty queue is refilled with topUpAmount new copies before dequeuing; for example, a
        // topUpAmount of 5 adds five more.
        if (poolDictionary[objectType].Count <= 0)
        {
            Debug.Log("<color=red><b>Tried to spawn object but pool was empty.</b></color> Consider increasing the pool start size for " + objectType);
            TopUpPool(objectType);
        }

        Poolable p = poolDictionary[objectType].Dequeue();
        p.transform.position = spawnPos;
        p.gameObject.SetActive(true);
        p.OnSpawned();

        return p;
    }

    public void DespawnObjectToPool(Poolable p)
    {
        // The type comes from the object's own serialized field, so it must match the type of the
        // Pool entry that created it, or the object goes to another queue or is rejected.
        PoolObjectType objectType = p.GetPoolObjectType();
        if (poolDictionary.ContainsKey(objectType) == false)
        {
            Debug.LogError("Dictionary does not contain object type " + objectType + " of poolable object " + p);
            return;
        }

        poolDictionary[objectType].Enqueue(p);
        p.OnDespawned();
        p.gameObject.SetActive(false);
    }
}
