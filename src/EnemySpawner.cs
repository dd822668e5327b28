using UnityEngine;
using Thinksquirrel.Utilities;

// spawns aliens, boss and item of interest
public class EnemySpawner : MonoBehaviour
{
    public static EnemySpawner instance;
    private bool isSpawning = false;
    private float nextSpawnTime;

    [Header("Positioning")]
    [SerializeField] private float maxSpawnPosX = 3.25f;
    private float spawnY = 9f;
    [SerializeField] private float minimumSpawnDifference = 1.5f;
    private bool spawnedFirstEnemy = false;
    private float spawnPosX;
    private float previousSpawnX = 0f;
    private Vector3 bossSpawnPosition = new Vector3(0, 13f, 0);

    private ObjectPooler objectPooler;

    [Header("Spawn Rate")]
    [SerializeField] private int increaseRateAfter = 10;
    [SerializeField] private float delayMinimum = 0.15f;
    [SerializeField] private float delayFalloffThreshold = 0.6f;
    [SerializeField] private float delayReductionDampener = 0.75f;
    [SerializeField] private float extraSpawnDelayAfterBoss = 1.25f;
    [SerializeField] private float enemySpawnRateGifCapture = 0.35f;

    [Header("Audio")]
    [SerializeField] private AudioClip[] spawnSounds;

    private int killedMinor = 0;
    private float startDelayBetweenEnemies;
    private float delayBetweenEnemies;
    private float waveStartDelayDampener;
    private float startDelayReduction;
    private float currentDelayReduction;

    private PoolObjectType poolObjectType;

    [Header("Boss")]
    [SerializeField] private Boss bossPrefab;


    // called by GameController
    public void Initialise(float fStartDelayBetweenEnemies, float fWaveStartDelayDampener, float fStartDelayReduction, PoolObjectType sPoolObjectType)
    {
        instance = this;
        objectPooler = ObjectPooler.reference;

        startDelayBetweenEnemies = fStartDelayBetweenEnemies;
        delayBetweenEnemies = fStartDelayBetweenEnemies;
        waveStartDelayDampener = fWaveStartDelayDampener;
        startDelayReduction = fStartDelayReduction;
        currentDelayReduction = fStartDelayReduction;

        poolObjectType = sPoolObjectType;

        ResetSpawnWidth();
    }


    // called by GameController at the start of a section
    public void StartSpawning (bool lastSectorWasBoss)
    {
        if (App.instance.gifCaptureMode)
        {
            delayBetweenEnemies = enemySpawnRateGifCapture;
        }

        if (!isSpawning)
        {
            SetNextSpawnTime(lastSectorWasBoss);
        }

        isSpawning = true;
    }


    // called by GameController at the end of a section
    public void StopSpawning ()
    {
        isSpawning = false;
    }


    private void SetNextSpawnTime (bool addPostBossDelay)
    {
        nextSpawnTime = Time.time + delayBetweenEnemies;

        if (addPostBossDelay)
        {
            nextSpawnTime += extraSpawnDelayAfterBoss;
        }
    }
    

    private void Update()
    {
        if (isSpawning)
        {
            if (Time.time >= nextSpawnTime)
            {
                SpawnRandomly();
                SetNextSpawnTime(false);
            }
        }
    }


    private void SpawnRandomly ()
    {
        Vector3 spawnPosition = new Vector3(Random.Range(spawnPosX, -spawnPosX), spawnY, 0);

        
        if (spawnedFirstEnemy)
        {
            // ensure there is a minimum distance between previous position and new spawn

            float diff = spawnPosition.x - previousSpawnX;

            if (diff < 0 && diff > -minimumSpawnDifference || diff > 0 && diff < minimumSpawnDifference)
            {
                if (spawnPosition.x > 0)
                {
                    spawnPosition.x = previousSpawnX - minimumSpawnDifference;
                }
                else if (spawnPosition.x < 0)
                {
                    spawnPosition.x = previousSpawnX + minimumSpawnDifference;
                }
            }
        }
        else
        {
            spawnedFirstEnemy = true;
        }

        previousSpawnX = spawnPosition.x;

        Spawn(spawnPosition, false);
    }


    public void SpawnFromBoss (Vector3 position)
    {
        Spawn(position, true);
    }

    private void Spawn (Vector3 spawnPosition, bool fromBoss)
    {
        // spawn
        Enemy spawnedEnemy = objectPooler.SpawnObjectFromPool(poolObjectType, spawnPosition) as Enemy;

        // eliminate self destruct of boss, if the player is currently dead (boss spawned from prefab, does not use object pooler)
        if (GameController.instance.GetPlayerIsDead())
        {
            spawnedEnemy.DisableSelfDestruct();
        }

        // set move speed
        spawnedEnemy.SetMoveSpeed(fromBoss);

        // play sound
        AudioPlayer.PlaySoundEffectNormal(spawnSounds[Random.Range(0, spawnSounds.Length)], AudioPlayer.defaultPitchVariance);
    }


    public void SpawnBoss ()
    {
        Boss spawnedBoss = Instantiate(bossPrefab, bossSpawnPosition, Quaternion.identity);
        spawnedBoss.Initialise(startDelayBetweenEnemies);
    }

  
    // called by Enemy once killed, adjusts spawn rate for increasing speed
    public void KilledEnemy ()
    {
        killedMinor++;
        if (killedMinor >= increaseRateAfter)
        {
            IncreaseSpawnRateMinor();
        }
    }


    // called by power-up script when collected, adjusts spawn rate for increasing speed
    public void CollectedPowerup ()
    {
        IncreaseSpawnRateMinor();
    }


    // used to adjust the spawn rate when collecting power-up
    public void IncreaseSpawnRateMinor ()
    {
        killedMinor = 0;

        if (App.GetGameMode() != GameMode.CoinGrab)
        {
            delayBetweenEnemies -= currentDelayReduction;
            if (delayBetweenEnemies < delayMinimum)
            {
                delayBetweenEnemies = delayMinimum;
                if (delayBetweenEnemies < delayFalloffThreshold)
                {
                    currentDelayReduction *= delayReductionDampener;
                }
            }

            if (delayBetweenEnemies < delayFalloffThreshold)
            {
                currentDelayReduction *= delayReductionDampener;
            }
        }
    }


    // used in blast/bomb mode on a big wave, instead of adjusting the spawn delay - restart the increasing speed from a point higher up the pacing curve (tiny jump up in gameplay speed post-wave)
    public void IncreaseSpawnRateMajor ()
    {
        killedMinor = 0;
        startDelayBetweenEnemies = waveStartDelayDampener * startDelayBetweenEnemies;
        delayBetweenEnemies = startDelayBetweenEnemies;
        if (delayBetweenEnemies < delayMinimum)
        {
            delayBetweenEnemies = delayMinimum;
        }
        currentDelayReduction = startDelayReduction;
    }


    // used to shorten the horizontal spawn width, after a big wave
    public void SqueezeSpawnWidth (float amount)
    {
        spawnPosX -= amount;
    }


    // called on Start by (app) and after a big wave
    public void ResetSpawnWidth ()
    {
        spawnPosX = maxSpawnPosX;
    }
}
