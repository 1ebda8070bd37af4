/*
 * Declares feature switches as FlagValue fields, and the Enabled extension decides whether a value
 * is on for the running build or device.
 */
using UnityEngine;

/// <summary>
/// Used for experimental sections in the game
/// </summary>
public static class Flags
{
    /// <summary>
    /// Fields without an initializer hold the enum's first member, so this flag and the next one
    /// are ENABLED.
    /// </summary>
    public static FlagValue EXAMPLE_FEATURE_FLYING_CARS;
    public static FlagValue EXAMPLE_FEATURE_WORMHOLES;
    public static FlagValue EXAMPLE_FEATURE_3D_SPRITES = FlagValue.DEBUG;
    public static FlagValue EXAMPLE_FEATURE_MULTI_PLAYER = FlagValue.DEBUG;
    public static FlagValue EXAMPLE_FEATURE_SINGLE_PLAYER = FlagValue.AB_TESTING;
    public static FlagValue EXAMPLE_FEATURE_FUN = FlagValue.DISABLED;

    public static bool Enabled(this Flags.FlagValue flag) {
        switch (flag) {
            case Flags.FlagValue.ENABLED:
                return true;
            case Flags.FlagValue.DEBUG:
                return Debug.isDebugBuild;
            case Flags.FlagValue.AB_TESTING:
                // Splits devices by the parity of the identifier's hash; a negative odd hash
                // yields -1 and so also reads as off.
                return SystemInfo.deviceUniqueIdentifier.GetHashCode() % 2 == 0;
            default:
                return false;
        }
    }

    public enum FlagValue
    {
        ENABLED,
        DEBUG,
        DISABLED,
        AB_TESTING
    }
}
