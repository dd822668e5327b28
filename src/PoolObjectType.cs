/*
 * Names the pools ObjectPooler keeps, one per pooled prefab: the five bullet levels PlayerWeapon
 * fires by weapon power, the alien each game mode's settings spawn, and the effects left by an
 * alien that is shot or that reaches the bottom. NONE marks "no pooled object" (ObjectDeath then
 * falls back to its prefab). Unity stores the value as an int, so the order must stay fixed.
 */
public enum PoolObjectType
{
    NONE,
    Bullet1,
    Bullet2,
    Bullet3,
    Bullet4,
    Bullet5,
    AlienNormal,
    AlienCoinGrab,
    AlienOnslaught,
    AlienExplosion,
    AlienBottomExplosion
}
