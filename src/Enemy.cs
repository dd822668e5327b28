/*
 * Pooled alien that resets its bottom-of-screen handler on each spawn and picks one of two
 * serialized movement vectors depending on whether the boss spawned it. It reports kills to the
 * game controller either with its score or with zero.
 */
using UnityEngine;

// attached to aliens
public class Enemy : Poolable
{
    [SerializeField] private int scoreValue = 1;

    [SerializeField] private MoveConstantly cMoveConstantly;
    [SerializeField] private AlienReachBottom cAlienReachBottom;
    [SerializeField] private ObjectDeath cObjectDeath;

    [SerializeField] private Vector3 movementNotSpawnedFromBoss;
    [SerializeField] private Vector3 movementWhenSpawnedFromBoss;


    public override void OnSpawned ()
    {
        base.OnSpawned();
        // Clears the reached-bottom state and movement stop left over from the alien's previous
        // use.
        cAlienReachBottom.Initialise();
    }


    // used when player dies, (boss spawned from prefab, disable boss from self destructing)
    public void DisableSelfDestruct ()
    {
        // The null checks let objects without these components call this method safely.
        if (cAlienReachBottom != null)
        {
            cAlienReachBottom.enabled = false;
        }
    }


    public void SetMoveDirection (int direction)
    {
        if (cMoveConstantly != null)
        {
            cMoveConstantly.SetDirection(direction);
        }
    }


    public void SetMoveSpeed (bool fromBoss)
    {
        // Boss-spawned aliens get their own movement vector, separate from the one used for
        // regular spawns.
        if (!fromBoss)
        {
            cMoveConstantly.SetMovement(movementNotSpawnedFromBoss);
        }
        else
        {
            cMoveConstantly.SetMovement(movementWhenSpawnedFromBoss);
        }
    }


    public void KillEnemy (bool preventScore)
    {
        int score = scoreValue;
        if (preventScore)
        {
            // The kill is still reported, but with a score of 0.
            score = 0;
        }

        GameController.instance.KilledEnemy(score);
    }

    public void ForceKillEnemy(bool preventScore)
    {
        // Routes the kill through the death component instead of reporting it directly.
        cObjectDeath.ForceDeath(preventScore);
    }
}
