using UnityEngine;

/// <summary>
/// Rewards that drop in a run (the fruits). Reads Data/RewardData.
/// </summary>
public class RewardData : SingletonBase<RewardData>
{
    private DataTable table = new DataTable("RewardData");

    /// <summary>
    /// Icon, also the prefab name in the item pool.
    /// </summary>
    public string GetIconName(int id)
    {
        return table.GetString(id, "IconName");
    }

    /// <summary>
    /// The profile item the reward counts as, named in the table.
    /// </summary>
    public PlayerData.ItemType GetItemType(int id)
    {
        return ConvertTool.ConvertTo<PlayerData.ItemType>(table.GetString(id, "ItemType"));
    }
}
