using UnityEngine;

/// <summary>
/// Flags and counters of the automatic gift offers.
/// </summary>
public static class AutoGiftChecker
{
    /// <summary>The C-type (discount) bag is offered.</summary>
    public static bool IsCTypeBagEnabled;
    /// <summary>This build offers no automatic gifts.</summary>
    public static bool IsNoAutoGiftVer = true;
    /// <summary>Times the character select box came back in front.</summary>
    public static int iEnterModelSelectTimes;
    /// <summary>Times the pet box was opened.</summary>
    public static int iEnterPetBoxTimes;
}
