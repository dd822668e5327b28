/*
 * Runs the boss fight as a chain of timed coroutines. An entry sequence swaps the descent speed
 * for three seconds, shows a warning, opens with an alien stream and starts the music. Each
 * finished action then starts a cooldown, and the end of that cooldown either draws another attack
 * or, after a set number of actions, opens the eyes. Attacks are drawn without repeats from a pool
 * that refills from the serialized list once it is empty. When every eye has been hit, the boss
 * drops a powerup and is pushed upward by a short lerp that Update drives.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using Thinksquirrel.Utilities;

// attached to boss
public class Boss : MonoBehaviour
{
    [SerializeField] private bool showLogs = false;
    private enum BossAttack { AlienStream, AlienWall, Vomit } // used to set up array for attacks, and to add/remove from currently available attacks

    [Header("Movement")]
    [SerializeField] private float moveSpeedOnEntry = -0.02f;
    /// <summary>
    /// Scales the spawner's enemy delay into the pause between boss spawns; for example, 1.2 × 0.75
    /// gives 0.9 seconds.
    /// </summary>
    private float delayMultiplier = 0.75f;
    private float delayBetweenMoves = 0.8f;
    private float strafeSpeedDefault;
    /// <summary>
    /// Height at which Update stops the descent, and the lowest target a knockback can be clamped
    /// to.
    /// </summary>
    private float bottomHeight = -2.5f;
    [SerializeField] private float strafeSpeedMultiplierOnVomit = 0.25f;
    /// <summary>
    /// Strafe speed during vomit, equal to the default times the multiplier; for example, 2 × 0.25
    /// gives 0.5.
    /// </summary>
    private float strafeSpeedVomit;


    [Header("Damaged")]
    [SerializeField] private float knockback = 2f;
    [SerializeField] private float maxKnockbackHeight = 9.5f;
    [SerializeField] private float knockbackDuration = 0.1f;
    /// <summary>
    /// Eyes hit since the last opening; reset when the eyes open and when all of them have been
    /// hit.
    /// </summary>
    private int eyesDamaged;
    /// <summary>
    /// Start and end points of the current knockback lerp, captured when the knockback begins.
    /// </summary>
    private Vector3 knockbackOrigin;
    private Vector3 knockbackTarget;
    private bool knockbackActive = false;
    private float knockbackCurrentTime;
    private ObscuredInt scoreValue = 75;


    [Header("Attacks")]
    [SerializeField] private BossAttack[] attacksPerPool;
    private List<BossAttack> attackPool = new List<BossAttack>();

    /// <summary>
    /// Count of finished cooldowns that triggers the eyes to open.
    /// </summary>
    [SerializeField] private int actionsUntilEyesOpen = 3;
    private int actionsPerformed;

    [SerializeField] private float cooldownDuration = 1f;

    /// <summary>
    /// Candidate alien counts for a stream; one is picked at random for each stream.
    /// </summary>
    [SerializeField] private int[] alienStreamCounts;

    [SerializeField] private Vector3 alienSpawnPositionOffset = new Vector3(0, -2.5f, 0);

    /// <summary>
    /// Offsets added to the boss spawn point, one alien for each entry.
    /// </summary>
    [SerializeField] private Vector3[] alienWallPositions;

    [SerializeField] private float vomitWarmupTime = 1.5f;
    [SerializeField] private float vomitDuration = 1.5f;


    [Header("Sounds")]
    [SerializeField] private AudioClip soundOnAppearance;
    [SerializeField] private AudioClip soundOnDeath;
    [SerializeField] private AudioClip soundOnEyesOpen;
    [SerializeField] private AudioClip soundOnVomit;
    [SerializeField] private AudioClip soundOnVomitWarmup;
    [SerializeField] private AudioClip[] soundOnAlienSpawn;

    [Header("Prefabs")]
    [SerializeField] private Powerup powerupPrefab;
    [SerializeField] private Transform deathPrefab;

    [Header("Components")]
    [SerializeField] private MoveConstantly cMoveConstantly;
    [SerializeField] private BossEye[] eyes;
    [SerializeField] private GameObject vomitObject;
    [SerializeField] private ParticleSystem vomitParticles;

    private Transform mTransform;
    private EnemySpawner enemySpawner;


    public void Initialise (float delayBetweenEnemies)
    {
        // Called by the spawner right after instantiation, so these values are set before Start
        // begins the attack chain.
        delayBetweenMoves = delayBetweenEnemies * delayMultiplier;

        // Read from the component so vomit can scale it and then restore it afterwards.
        strafeSpeedDefault = cMoveConstantly.GetStrafeSpeed();
        strafeSpeedVomit = strafeSpeedDefault * strafeSpeedMultiplierOnVomit;
    }

    #region Movement

    private void Start()
    {
		mTransform = transform;
        enemySpawner = EnemySpawner.instance;
        StartCoroutine(StartSequenceCoroutine());
    }


    private IEnumerator StartSequenceCoroutine()
    {
        AudioPlayer.PlaySoundEffectDucked(soundOnAppearance, 0f);
        WarningSign.instance.ShowWarning();

        // Saved so the entry speed can replace it for three seconds and then be put back.
        float defaultMoveSpeed = cMoveConstantly.GetDownwardSpeed();
        cMoveConstantly.SetDownwardSpeed(moveSpeedOnEntry);

        yield return new WaitForSeconds(3f);

        cMoveConstantly.SetDownwardSpeed(defaultMoveSpeed);

        yield return new WaitForSeconds(1f);

        // The first attack is always a stream, and its cooldown is what starts the attack loop;
        // nothing else starts the cycle.
        DoAlienStream();
        WarningSign.instance.HideWarning();

        // start music
        yield return new WaitForSeconds(0.5f);
        Jukebox.reference.PlayBoss();
    }


    private void Update()
    {
        if (knockbackActive)
        {
            Knockback();
        }

        // stop moving when reaches bottom
        if (mTransform.position.y <= bottomHeight)
        {
            // Only the downward speed is zeroed, so strafing carries on at the bottom.
            cMoveConstantly.SetDownwardSpeed(0);
        }
    }

    #endregion


    #region Attack Actions

    private void RefreshAttackPool ()
    {
        attackPool.Clear();

        for (int i = 0; i < attacksPerPool.Length; i++)
        {
            attackPool.Add(attacksPerPool[i]);
        }
    }


    private void PerformRandomAttack ()
    {
        // Refilling only when the pool is empty means each listed entry is used once before any
        // entry repeats.
        if (attackPool.Count <= 0)
        {
            RefreshAttackPool();
        }

        // The integer Random.Range excludes the upper bound, so this index always falls within the
        // pool.
        int attackToUse = Random.Range(0, attackPool.Count);
        BossAttack attack = attackPool[attackToUse];

        // Removing the drawn entry is what prevents repeats until the next refill.
        attackPool.RemoveAt(attackToUse);

        switch (attack)
        {
            case BossAttack.AlienStream :
                DoAlienStream();
                break;

            case BossAttack.AlienWall :
                DoAlienWall();
                break;

            case BossAttack.Vomit :
                DoVomit();
                break;
        }
    }


    // attack type: shoot out a stream of aliens
    private void DoAlienStream ()
    {
        StartCoroutine(AlienStreamAttackCoroutine());
    }


    // attack type: create wall of aliens
    private void DoAlienWall ()
    {
        StartCoroutine(AlienWallAttackCoroutine());
    }


    // attack type: vomit
    private void DoVomit ()
    {
        StartCoroutine(VomitAttackCoroutine());
    }

    #endregion


    #region Spawning Aliens

    private void SpawnAlien (Vector3 spawnPos)
    {
        enemySpawner.SpawnFromBoss(spawnPos);
    }


    private void PlayRandomAlienSpawnSound ()
    {
        int soundToPlay = Random.Range(0, soundOnAlienSpawn.Length);
        AudioPlayer.PlaySoundEffectDucked(soundOnAlienSpawn[soundToPlay], AudioPlayer.defaultPitchVariance);
    }

    #endregion


    #region Attack Actions Coroutines

    private IEnumerator AlienStreamAttackCoroutine()
    {
        int numAliensToSpawnIndex = Random.Range(0, alienStreamCounts.Length);
        int numAliensToSpawn = alienStreamCounts[numAliensToSpawnIndex];

        for (int i = 0; i < numAliensToSpawn; i++)
        {
            // The wait comes before each spawn, so the first alien appears one delay after the
            // stream starts.
            yield return new WaitForSeconds(delayBetweenMoves);

            Vector3 spawnPos = mTransform.position + alienSpawnPositionOffset;
            SpawnAlien(spawnPos);
            PlayRandomAlienSpawnSound();
        }

        // Every attack coroutine ends by starting the cooldown; an attack that skipped this step
        // would stop the loop.
        ActionFinishedStartCooldown();
    }


    private IEnumerator AlienWallAttackCoroutine ()
    {
        // A single delay precedes the whole wall, and then every alien spawns in the same frame.
        yield return new WaitForSeconds(delayBetweenMoves);

        for (int i = 0; i < alienWallPositions.Length; i++)
        {
            Vector3 spawnPos = mTransform.position + alienSpawnPositionOffset + alienWallPositions[i];

            float spawnX = spawnPos.x;
            float xLimit = 3.75f;

            // only spawn aliens if within camera view, this stops aliens flying around the screen from the walls, when camera shake settings are set to medium/high
            bool spawnWithinCamera = (spawnX <= xLimit && spawnX >= -xLimit) ? true : false;

            if (spawnWithinCamera)
            {
                SpawnAlien(spawnPos);
            }
        }

        // One sound plays for the whole wall, even when every position was skipped.
        PlayRandomAlienSpawnSound();

        ActionFinishedStartCooldown();
    }


    private IEnumerator VomitAttackCoroutine ()
    {
        if (showLogs)
        {
            Debug.Log(">> Start Vomit >>");
        }

        // show vomit
        vomitParticles.Play();
        AudioPlayer.PlaySoundEffectDucked(soundOnVomitWarmup, AudioPlayer.defaultPitchVariance);

        // move
        cMoveConstantly.SetStrafeSpeed(strafeSpeedVomit);

        // During the warmup the particles and slowed strafing act as a tell; the damaging object
        // is not active yet.
        yield return new WaitForSeconds(vomitWarmupTime);

        // shake
        GameController.cameraShake.Shake(CameraShake.ShakeType.CameraMatrix, 99999, TATEModeManager.GetCameraShakeSettingsForCurrentMode(new Vector3(0.1f, 1f, 0)),
                                                                                    new Vector3(0, 0, 0), 0.5f, 100f, 0, 0, true);

        // blast
        vomitObject.SetActive(true);
        AudioPlayer.PlaySoundEffectDucked(soundOnVomit, AudioPlayer.defaultPitchVariance);

        yield return new WaitForSeconds(vomitDuration);

        // stop blast, stop moving, stop shaking, stop vomiting
        vomitObject.SetActive(false);
        // Restores the stored default, so an inversion made during the vomit carries through,
        // because both stored speeds were flipped.
        cMoveConstantly.SetStrafeSpeed(strafeSpeedDefault);
        GameController.cameraShake.CancelShake();
        vomitParticles.Stop();

        ActionFinishedStartCooldown();
        if (showLogs)
        {
            Debug.Log("<< End Vomit <<");
        }
    }


    // used when reflecting with a mirror
    public void InvertHorizontalDirection ()
    {
        // Only the stored speeds change here; they take effect at the next SetStrafeSpeed call.
        strafeSpeedDefault = -strafeSpeedDefault;
        strafeSpeedVomit = -strafeSpeedVomit;
        if (showLogs)
        {
            Debug.Log("BOSS INVERT ... Default = " + strafeSpeedDefault + " ... Vomit = " + strafeSpeedVomit);
        }
    }

    #endregion


    #region Attack Cooldown

    private void ActionFinishedStartCooldown ()
    {
        StartCoroutine(AttackCooldown());
    }


    private IEnumerator AttackCooldown ()
    {
        yield return new WaitForSeconds(cooldownDuration);

        CooldownFinished();
    }


    private void CooldownFinished ()
    {
        // Opening the eyes also starts a cooldown that counts as an action. With a threshold of 3,
        // the pattern after the first opening is: opening (1), attack (2), attack (3), then the
        // eyes open again.
        actionsPerformed++;
        if (actionsPerformed >= actionsUntilEyesOpen)
        {
            actionsPerformed = 0;
            OpenBothEyes();
        }
        else
        {
            PerformRandomAttack();
        }
    }

    #endregion


    #region Boss Eyes

    private void OpenBothEyes ()
    {
        // Clears the hit count so a new opening always needs every eye to be hit.
        eyesDamaged = 0;

        for (int i = 0; i < eyes.Length; i++)
        {
            // Damaged eyes disable their own objects, so they have to be reactivated before they
            // can open.
            eyes[i].gameObject.SetActive(true);
            eyes[i].OpenEye();
        }

        AudioPlayer.PlaySoundEffectDucked(soundOnEyesOpen, AudioPlayer.defaultPitchVariance);

        ActionFinishedStartCooldown();
    }


    public void OneEyeDamaged (BossEye eye)
    {
        eyesDamaged++;
        // The reward triggers only when the hit count reaches the number of eyes in the array.
        if (eyesDamaged >= eyes.Length)
        {
            // The powerup appears where the last damaged eye was.
            DropPowerup(eye.transform.position);
            StartKnockback();
            eyesDamaged = 0;
        }
    }


    private void DropPowerup(Vector3 spawnPos)
    {
        Powerup spawnedPowerup = Instantiate(powerupPrefab, spawnPos, Quaternion.identity);
        spawnedPowerup.UsePhysicsFall();
    }


    #endregion


    #region Knockback

    private void StartKnockback ()
    {
        // For example, y 8 plus a knockback of 2 gives 10, which is clamped to the maximum of 9.5.
        float knockbackTargetY = mTransform.position.y + knockback;
        knockbackTargetY = Mathf.Clamp(knockbackTargetY, bottomHeight, maxKnockbackHeight);

        knockbackOrigin = mTransform.position;
        knockbackTarget = new Vector3(transform.position.x, knockbackTargetY, 0);
        knockbackCurrentTime = 0f;
        knockbackActive = true;
    }


    private void Knockback()
    {
        // Uses game-scaled delta time, so changes to game speed also slow or speed up the
        // knockback.
        knockbackCurrentTime += GameSpeed.gameScaledDeltaTime;
        if (knockbackCurrentTime >= knockbackDuration)
        {
            // Clamping makes s reach exactly 1 on the final frame, so the boss ends on the target.
            knockbackCurrentTime = knockbackDuration;
            knockbackActive = false;
        }

        // Runs from 0 to 1 over the knockback duration; for example, 0.05 s into 0.1 s places the
        // boss halfway.
        float s = knockbackCurrentTime / knockbackDuration;

        mTransform.position = Vector3.Lerp(knockbackOrigin, knockbackTarget, s);
    }

    #endregion


    #region Boss Death

    public void KillBoss ()
    {
        // Awards the score before the object is destroyed and the running coroutines stop with it.
        ScoreManager.instance.AddScore(scoreValue);
        Instantiate(deathPrefab, mTransform.position, Quaternion.identity);
        AudioPlayer.PlaySoundEffectDucked(soundOnDeath, AudioPlayer.defaultPitchVariance);
        Destroy(gameObject);
    }

    #endregion
}
