using UnityEngine;

/// <summary>
/// Settings of this build's platform.
/// </summary>
public class PlatformSetting : SingletonBase<PlatformSetting>
{
    /// <summary>Billing version: it picks the pay box layout and which offers show.</summary>
    public PayVersionItemType PayVersionType = PayVersionItemType.ChangWan;
    /// <summary>The standing common gift pack is offered.</summary>
    public bool IsOpenCommonGiftType;
}
