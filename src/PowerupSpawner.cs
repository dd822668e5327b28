/*
 * Spawns powerups at random times and x positions while spawning is on. Initialise must run first
 * to set the instance, the width and the delay range. Update spawns whenever the scheduled time
 * passes and then reschedules.
 */
using UnityEngine;

public class PowerupSpawner : MonoBehaviour
{
    public static PowerupSpawner instance;

    [SerializeField]
    private Powerup powerupPrefab;

    [SerializeField]
    private AudioClip spawnSound;

    [SerializeField]
    private float maxSpawnPosX = 3f;

    private float spawnPosY = 9f;

    private bool isSpawning;

    private float powerupDelayMin;

    private float powerupDelayMax;

    private float nextSpawnTime;

    private float spawnPosX;

    public void Initialise(float delayMin, float delayMax)
    {
        instance = this;

        ResetSpawnWidth();
        this.powerupDelayMin = delayMin;
        this.powerupDelayMax = delayMax;
    }

    public void StartSpawning()
    {
        // If spawning is already on, the existing schedule is kept, so repeated calls do not push
        // the next spawn back.
        if (!this.isSpawning)
        {
            this.SetNextSpawnTime();
        }
        this.isSpawning = true;
    }

    public void StopSpawning()
    {
        this.isSpawning = false;
    }

    private void SetNextSpawnTime()
    {
        this.nextSpawnTime = Time.time + Random.Range(this.powerupDelayMin, this.powerupDelayMax);
    }

    private void Spawn()
    {
        // x is drawn between plus and minus the current width; with the default 3 squeezed by 1,
        // powerups fall between -2 and 2.
        Instantiate(this.powerupPrefab, new Vector3(Random.Range(this.spawnPosX, -this.spawnPosX), this.spawnPosY, 0f), Quaternion.identity);
        AudioPlayer.PlaySoundEffectNormal(this.spawnSound, AudioPlayer.defaultPitchVariance);
    }

    private void Update()
    {
        if (this.isSpawning && Time.time >= this.nextSpawnTime)
        {
            this.Spawn();
            this.SetNextSpawnTime();
        }
    }

    public void SqueezeSpawnWidth(float amount)
    {
        this.spawnPosX -= amount;
    }

    public void ResetSpawnWidth()
    {
        this.spawnPosX = this.maxSpawnPosX;
    }

    public void StartCoinGrab()
    {
        // Cuts both delays to a fifth, so 10 to 20 seconds becomes 2 to 4. StopCoinGrab multiplies
        // by 5 to undo this, so the two calls must be paired, and a spawn that is already
        // scheduled keeps its old time.
        this.powerupDelayMin *= 0.2f;
        this.powerupDelayMax *= 0.2f;
    }

    public void StopCoinGrab()
    {
        this.powerupDelayMin *= 5f;
        this.powerupDelayMax *= 5f;
    }
}
