/*
 * Tracks the player's weapon power from 0 up to maxWeaponPower (5) and fires pooled bullets.
 * IncreasePower and DecreasePower change the level and update the weapon bar. Reaching the top
 * level arms the laser and triggers WallController's walls; going past the top resets the walls
 * and the power and starts hyperdrive. Shoot picks the bullet type and shot sound by level; in
 * CoinGrab mode it only plays a no-bullets sound.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour
{
    [SerializeField]
    private Player player;
    private Transform mTransform;
    [SerializeField]
    private FlashComponent laserFlash;
    [SerializeField]
    private MuzzleFlash muzzleFlash;
    [SerializeField]
    private ParticleSystem powerIncrease = null;
    [SerializeField]
    private ParticleSystem powerDecrease = null;
    [SerializeField]
    private AudioClip soundOnPowerupCollected;
    [SerializeField]
    private AudioClip soundOnPowerupMissed;
    private WallController cWalls;

    private ObjectPooler pooler;
    private int weaponPower;

    /// <summary>
    /// Bullet spawn offset from the player; Shoot mirrors x by the player's facing direction.
    /// </summary>
    private Vector2 bulletPositionOffset = new Vector2(0.35f, 0.5f);
    private int maxWeaponPower = 5;

    [SerializeField]
    private Transform[] bulletPrefabs;
    [SerializeField]
    private PoolObjectType[] bulletPoolObjects;

    [SerializeField]
    private AudioClip[] shotSounds;
    [SerializeField]
    private AudioClip soundNoBullets;
    private bool shootBullets = true;

    void Awake()
    {
        mTransform = transform;
        cWalls = (WallController)FindObjectOfType(typeof(WallController));
        pooler = ObjectPooler.reference;

        if (App.GetGameMode() == GameMode.CoinGrab)
        {
            shootBullets = false;
        }
    }

    public void IncreasePower()
    {
        weaponPower++;
        AudioPlayer.PlaySoundEffectNormal(soundOnPowerupCollected, 0f);

        // Example: at 5, one more powerup makes 6, which clears the laser and walls, drops power
        // to 0 and starts hyperdrive. Reaching exactly 5 instead arms the laser and starts the
        // wall warning.
        if (weaponPower > maxWeaponPower)
        {
            DeactivateLaser();
            cWalls.ResetWalls();
            weaponPower = 0;
            GameController.instance.StartHyperdrive();
        }

        else if (weaponPower == maxWeaponPower)
        {
            if (App.GetGameMode() != GameMode.CoinGrab)
            {
                ActivateLaser();
            }            
            cWalls.TriggerWalls();            
        }
        PlayerWeaponBar.instance.ChangePowerBar(weaponPower);
    }

    public void DecreasePower()
    {
        if (weaponPower > 0)
        {
            // Leaving the top level turns the laser off, but the walls are left as they are.
            if (weaponPower == maxWeaponPower)
            {
                DeactivateLaser();
            }
            weaponPower--;
            AudioPlayer.PlaySoundEffectNormal(soundOnPowerupMissed, 0f);
            PlayerWeaponBar.instance.ChangePowerBar(weaponPower);
        }
    }

    void ActivateLaser()
    {
        laserFlash.gameObject.SetActive(true);
        laserFlash.StartFlashing();
    }

    void DeactivateLaser()
    {
        laserFlash.gameObject.SetActive(false);
        GameController.cameraShake.CancelShake();
    }

    public void Shoot()
    {
        if (shootBullets == true)
        {
            // At maximum power no bullet spawns. bulletPoolObjects and shotSounds are indexed by
            // level 0 to 4, so each needs at least five entries.
            if (weaponPower < maxWeaponPower)
            {
                Vector3 spawnPos = mTransform.position + new Vector3(bulletPositionOffset.x * player.GetDirection(), bulletPositionOffset.y, 0f);
                pooler.SpawnObjectFromPool(bulletPoolObjects[weaponPower], spawnPos);
                muzzleFlash.enabled = true;

                // Demo play skips stat counting and the shot sound. Levels 0 to 2 add 1 to
                // statBullets, level 3 adds 2, and level 4 adds 3.
                if (!player.GetDemoMode())
                {
                    int statToIncrease = 0;
                    if (weaponPower < 3)
                    {
                        statToIncrease = 1;
                    }
                    else if (weaponPower == 3)
                    {
                        statToIncrease = 2;
                    }
                    else if (weaponPower > 3)
                    {
                        statToIncrease = 3;
                    }

                    Stats.instance.statBullets += statToIncrease;

                    AudioPlayer.PlaySoundEffectDucked(shotSounds[weaponPower], AudioPlayer.defaultPitchVariance);                    
                }
            }
        }
        else
        {
            AudioPlayer.PlaySoundEffectDucked(soundNoBullets, AudioPlayer.defaultPitchVariance);
        }        
    }
}
