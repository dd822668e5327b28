/*
 * The game mode serialized on App. GameController picks its GameModeSettings by it (Normal being
 * the fallback), and PlayerWeapon and EnemySpawner change their behaviour in CoinGrab.
 */
public enum GameMode
{
    Normal,
    CoinGrab,
    Onslaught
}
