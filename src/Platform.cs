/*
 * The platform a build is made for, chosen in AppConfig.platform. Unity stores the value as an int
 * in assets, so the order must stay fixed; DestroyByPlatform lists the values in this order.
 */
public enum Platform
{
    Standalone,
    MobileStandalone,
    MobileStore,
    Steam,
    WebPlayer,
    Arcade,
    NintendoSwitch,
    Kartridge
}
