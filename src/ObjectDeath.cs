/*
 * Decides when this object dies from a trigger contact and carries out the death. OnTriggerEnter
 * does nothing for a player in god mode or while invincible is set. Otherwise it applies any
 * despawn flags to the other collider and calls Collided once if the other object's tag is in
 * deadlyTags. Collided, also reachable through ForceDeath, spawns effects, handles camera shake,
 * disables the listed objects and plays a sound. It then tells the component matching objectType
 * that it died, and finally destroys, pools or keeps this object.
 */
using UnityEngine;
using UnityEngine.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

using Thinksquirrel.Utilities;

public class ObjectDeath : MonoBehaviour
{
    [Header("Conditions")]
    [SerializeField]
    private string[] deadlyTags = null;
    [SerializeField]
    private string[] destroyInstigatorIfTagged = null;
    [SerializeField]
    private bool despawnBullet;
    [SerializeField]
    private bool despawnPlayer;
    [SerializeField]
    private bool despawnEnemy;

    [Header("FX")]
    [SerializeField]
    private PoolObjectType poolObject = PoolObjectType.NONE;
    [SerializeField]
    private Transform spawnPrefab = null;

    [Header("Camera Shake")]
    [SerializeField]
    private bool shakeCamera;
    [SerializeField]
    private bool stopCameraShake;

    [Header("Audio")]
    [SerializeField]
    private AudioClip playSound;
    [SerializeField]
    private float pitchVariance = AudioPlayer.defaultPitchVariance;
    [SerializeField]
    private bool duckMusic;

    [Header("Destroy")]
    [SerializeField] [FormerlySerializedAs("destroyObjects")]
    private GameObject[] disableObjects;
    [SerializeField]
    private bool destroySelf;
    [SerializeField]
    private float delayDestroy;

    [SerializeField]
    private Destruction destructionBehaviour = Destruction.None;

    [Header("Components")]
    [SerializeField]
    private ObjectType objectType = ObjectType.Player;
    [SerializeField]
    private Enemy cEnemy;
    [SerializeField]
    private Powerup cPowerup;
    [SerializeField]
    private Player cPlayer;
    [SerializeField]
    private BossEye cBossEye;
    [SerializeField]
    private Poolable cPoolable;

    /// <summary>
    /// Set and cleared by PlayerShield; while true, OnTriggerEnter ignores every contact.
    /// </summary>
    public ObscuredBool invincible = false;

    [Header("TEST")]
    public bool testKnockback;
    public Knockback knockback;

    /// <summary>
    /// Skips the god mode, invincibility and tag checks. preventScore only reaches the Enemy case.
    /// </summary>
    public void ForceDeath(bool preventScore)
    {
        Collided(preventScore);
    }

    void OnTriggerEnter(Collider other)
    {
        if (this.objectType == ObjectType.Player)
        {
            if (App.GetGodMode())
            {
                return;
            }
        }

        if (this.invincible)
        {
            return;
        }
        
        // These despawn steps act on the other object and run whether or not its tag is deadly.
        if (this.despawnBullet)
        {
            if (other.CompareTag("Bullet"))
            {
                other.GetComponent<PlayerBullet>().DespawnBullet();
            }
        }

        if (this.despawnPlayer)
        {
            if (other.CompareTag("Player"))
            {
                other.gameObject.SetActive(false);
            }
        }

        if (this.despawnEnemy)
        {
            if (other.CompareTag("Enemy"))
            {
                other.GetComponent<Enemy>().ForceKillEnemy(true);
            }
        }

        // Returns after the first match, so one contact causes at most one death.
        for (int i = 0; i < this.deadlyTags.Length; i++)
        {
            if (other.CompareTag(this.deadlyTags[i]))
            {
                // Contacts always pass false, so deaths from triggers keep their score.
                this.Collided(false);

                return;
            }
        }
    }

    private void Collided(bool preventScore)
    {
        // Spawn FX
        if (this.poolObject != PoolObjectType.NONE)
        {
            ObjectPooler.reference.SpawnObjectFromPool(this.poolObject, this.transform.position);
        }
        else if (this.spawnPrefab != null)
        {
            Instantiate(this.spawnPrefab, this.transform.position, Quaternion.identity);
        }

        // Camera Shake
        if (this.stopCameraShake)
        {
            // Cancelling runs before the new shake, so with both flags set a fresh shake replaces
            // any running ones.
            CameraShake.CancelAllShakes();
        }
        if (this.shakeCamera)
        {
            CameraShake.ShakeAll();
        }

        // Disable other objects
        if (this.disableObjects.Length > 0)
        {
            for (int i = 0; i < this.disableObjects.Length; i++)
            {
                this.disableObjects[i].SetActive(false);
            }
        }

        // Play sound
        if (this.playSound != null)
        {
            if (this.duckMusic)
            {
                AudioPlayer.PlaySoundEffectDucked(this.playSound, this.pitchVariance);
            }
            else
            {
                AudioPlayer.PlaySoundEffectNormal(this.playSound, this.pitchVariance);
            }
        }

        // Call death on component
        switch (this.objectType)
        {
            case ObjectType.Enemy:
                this.cEnemy.KillEnemy(preventScore);
                break;
            case ObjectType.Powerup:
                this.cPowerup.CollectPowerup();
                break;
            case ObjectType.Player:
                this.cPlayer.KillPlayer();
                break;
            case ObjectType.BossEye:
                this.cBossEye.DamageEye();
                break;
            default:
                Debug.LogWarning(this.gameObject.name + " ObjectDeath failed to find a type.");
                break;
        }

        // Our own death
        switch (this.destructionBehaviour)
        {
            case Destruction.DestroySelf:
                // With a positive delay the object stays for that many seconds; zero or a negative
                // delay destroys it without waiting.
                if (this.delayDestroy > 0)
                {
                    Destroy(this.gameObject, this.delayDestroy);
                }
                else
                {
                    Destroy(this.gameObject);
                }
                break;
            case Destruction.ReturnToPool:
                // Relies on cPoolable being assigned whenever this behaviour is chosen.
                this.cPoolable.ReturnToPool();
                break;
            default:
                break;
        }
    }

    private enum Destruction
    {
        None,
        DestroySelf,
        ReturnToPool
    }

    private enum ObjectType
    {
        Player,
        Enemy,
        Powerup,
        BossEye
    }
}
