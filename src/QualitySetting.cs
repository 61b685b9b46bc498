using UnityEngine;

/// <summary>
/// Graphics quality: low quality drops effects and uses plainer tweens.
/// </summary>
public static class QualitySetting
{
    public static bool IsHighQuality = true;
}
