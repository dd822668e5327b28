/*
 * The screen orientation setting that Preferences keeps as an int. TATEModeManager.ChangeMode
 * cycles through the values in this order and wraps from RightSideUp back to Off; any portrait
 * value other than RightSideUp is drawn upside down by TATEModeAdjuster.
 */
public enum TATEMode
{
    Off,
    UpsideDown,
    RightSideUp
}
