/*
 * Asset of integer indices, one each for the ship, effect, background, alien, powerup and shield
 * colours.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Preset", menuName = "SwitchNShoot/Colour Preset")]
public class ColourPreset : ScriptableObject
{
    [Space(10)]
    public int indexShip = 0;
    public int indexEffect = 0;

    [Space(10)]
    public int indexBackground = 2;
    [Space(10)]
    public int indexAlien = 3;
    [Space(10)]
    public int indexPowerup = 4;
    public int indexShield = 5;
}
