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

    /// <summary>Coins picked up count towards the daily coin mission.</summary>
    public void DailyMissionCheck(ItemType itemType)
    {
        if (itemType == ItemType.Coin)
        {
            DailyMissionCheckManager.Instance.Check(DailyMissionType.GetCoin, 1);
        }
    }

    /// <summary>Plays the item's pickup sound from ItemData, if it has one.</summary>
    public void PlaySound(int id)
    {
        string soundName = ItemData.Instance.GetSoundName(id);
        if (soundName.Length > 0)
        {
            AudioManger.Instance.PlaySoundByName(soundName);
        }
    }
}
