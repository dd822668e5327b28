/*
 * Sends a shield-dropping enemy across the screen at intervals while the player has no shield.
 * Spawning starts when a new sector is reached without a shield and stops as soon as the player
 * gets one. Update spawns at random intervals of 14 to 28 seconds.
 */
using UnityEngine;

public class ShieldSpawner : MonoBehaviour
{
    [SerializeField]
    private float shieldDelayMin = 14f;

    [SerializeField]
    private float shieldDelayMax = 28f;

    [SerializeField]
    private Enemy shieldDropperPrefab;

    [SerializeField]
    private Vector3 shieldDropperSpawnPos = new Vector3(-4.75f, 5f, 0f);

    [SerializeField]
    private float shieldDropperSpawnXGifCapture = 15f;

    [SerializeField]
    private AudioClip spawnSound;

    private bool isSpawning;

    private bool playerHasShield;

    private float nextSpawnTime;

    private void Awake()
    {
        if (App.instance.gifCaptureMode) { this.shieldDropperSpawnPos.x = this.shieldDropperSpawnXGifCapture; }
    }

    public void SetPlayerHasShield(bool newState)
    {
        if (newState)
        {
            this.StopSpawning();
        }
        // Setting this to false does not restart spawning; that waits for the next
        // ReachedNewSector.
        this.playerHasShield = newState;
    }

    public void ReachedNewSector()
    {
        if (!this.playerHasShield)
        {
            this.StartSpawning();
        }
    }

    private void StartSpawning()
    {
        // Keeps an existing schedule, so each new sector does not delay the pending spawn.
        if (!this.isSpawning)
        {
            this.SetNextSpawnTime();
        }
        this.isSpawning = true;
    }

    private void StopSpawning()
    {
        this.isSpawning = false;
    }

    private void SetNextSpawnTime()
    {
        this.nextSpawnTime = Time.time + Random.Range(this.shieldDelayMin, this.shieldDelayMax);
    }

    private void Spawn()
    {
        Vector3 position = this.shieldDropperSpawnPos;
        int direction = 1;

        // Half the time the spawn point is mirrored and the move direction reversed together, so
        // -4.75 becomes 4.75 with direction -1.
        if (Random.value > 0.5f)
        {
            position.x = -position.x;
            direction = -1;
        }

        Enemy spawnedEnemy = Instantiate(this.shieldDropperPrefab, position, Quaternion.identity);
        spawnedEnemy.SetMoveDirection(direction);

        AudioPlayer.PlaySoundEffectDucked(this.spawnSound, AudioPlayer.defaultPitchVariance);
    }

    private void Update()
    {
        if (this.isSpawning && Time.time >= this.nextSpawnTime)
        {
            this.Spawn();
            this.SetNextSpawnTime();
        }
    }
}
