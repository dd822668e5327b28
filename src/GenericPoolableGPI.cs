/*
 * Pooled object that, after the base spawn bookkeeping, reactivates every listed GameObject each
 * time it is spawned.
 */
using UnityEngine;

public class GenericPoolableGPI : Poolable
{
    [SerializeField]
    private GameObject[] enableOnSpawn = null;

    public override void OnSpawned()
    {
        base.OnSpawned();
        Initialise();
    }

    private void Initialise()
    {
        for (int i = 0; i < enableOnSpawn.Length; i++)
        {
            enableOnSpawn[i].SetActive(true);
        }
    }
}
