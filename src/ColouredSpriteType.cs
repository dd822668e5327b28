/*
 * Which of the player's six colour choices a sprite, text or camera takes from ColourManager. The
 * order is the one ColourManager lists its keys, defaults and cases in; nothing indexes by it, but
 * Unity stores the value as an int in scenes, so it must stay fixed.
 */
public enum ColouredSpriteType
{
    Ship,
    Alien,
    Effect,
    Powerup,
    Shield,
    Background
}
