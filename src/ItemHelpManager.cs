using UnityEngine;

/// <summary>
/// Helpers for picked-up items: the daily mission check and the pickup sound.
/// </summary>
public class ItemHelpManager : MonoBehaviour
{
    public static ItemHelpManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>No DailyMissionType counts pickups yet.</summary>
    public void DailyMissionCheck(ItemType itemType)
    {
    }

    /// <summary>The pickup sound of the item id; sound is not rebuilt.</summary>
    public void PlaySound(int id)
    {
    }
}
