using UnityEngine;

/// <summary>
/// Treasure-hunt levels: the level's mission and its fruit drops. Reads Data/LevelData.
/// </summary>
public class LevelData : SingletonBase<LevelData>
{
    private DataTable table = new DataTable("LevelData");

    public bool HasLevel(int id)
    {
        return table.HasRow(id.ToString());
    }

    public int GetMissionId(int id)
    {
        return table.GetInt(id, "MissionId");
    }

    /// <summary>
    /// RewardData ids that can drop, "|"-separated.
    /// </summary>
    public string GetDropFruitArr(int id)
    {
        return table.GetString(id, "DropFruitArr");
    }

    /// <summary>
    /// Drop chance of each fruit as a fraction, "|"-separated.
    /// </summary>
    public string GetDropFruitRateArr(int id)
    {
        return table.GetString(id, "DropFruitRateArr");
    }
}
