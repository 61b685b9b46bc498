using UnityEngine;

/// <summary>
/// Endless-mode fruit drops; a run picks one row. Reads Data/WuJinDropData.
/// </summary>
public class WuJinDropData : SingletonBase<WuJinDropData>
{
    private DataTable table = new DataTable("WuJinDropData");

    /// <summary>
    /// Number of rows; ids run from 1.
    /// </summary>
    public int GetDataRow()
    {
        return table.RowCount;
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
