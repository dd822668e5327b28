/*
 * Per-mode tuning asset: the pool object type to use, enemy spawn delay values, the powerup spawn
 * delay range, the sector where shields appear, and the hyperdrive duration.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameModeSettings", menuName = "SwitchNShoot/Game Mode Settings")]
public class GameModeSettings : ScriptableObject
{
    public PoolObjectType poolObjectType;

    [Header("Enemy Spawner")]
    public float startDelayBetweenEnemies = 1f;
    public float waveStartDelayDampener = 0.825f;
    public float startDelayReduction = 0.1f;

    [Header("Powerup Spawner")]
    public float powerupSpawnDelayMin = 6f;
    public float powerupSpawnDelayMax = 6f;

    [Header("Shield Spawner")]
    public int shieldAppearanceSector = 2;

    [Header("Hyperdrive")]
    public float hyperdriveDuration = 1.5f;
}
