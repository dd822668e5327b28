/*
 * The border artwork setting that Preferences keeps as an int in PlayerPrefs; any value above Off
 * means the artwork is shown.
 */
public enum BorderArtMode
{
    Off,
    On
}
