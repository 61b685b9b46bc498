using UnityEngine;

/// <summary>
/// Characters, one row per id type * 100 + level (levels from 1). The upgrade cost in a row is
/// the cost of reaching that row's level. Reads Data/ModelData.
/// </summary>
public class ModelData : SingletonBase<ModelData>
{
    private DataTable table = new DataTable("ModelData");

    /// <summary>
    /// Number of rows.
    /// </summary>
    public int GetDataRow()
    {
        return table.RowCount;
    }

    public string GetName(int id)
    {
        return table.GetString(id, "Name");
    }

    public string GetDesc(int id)
    {
        return table.GetString(id, "Desc");
    }

    /// <summary>
    /// Sprite of the character's portrait.
    /// </summary>
    public string GetPlayerIcon(int id)
    {
        return table.GetString(id, "PlayerIcon");
    }

    /// <summary>
    /// Sprite of the character's must-kill skill.
    /// </summary>
    public string GetSkillIcon(int id)
    {
        return table.GetString(id, "SkillIcon");
    }

    /// <summary>
    /// HP segments.
    /// </summary>
    public int GetHP(int id)
    {
        return table.GetInt(id, "HP");
    }

    /// <summary>
    /// Coin bonus as a fraction: 0.25 is +25%.
    /// </summary>
    public float GetCoinAddPercent(int id)
    {
        return table.GetFloat(id, "CoinAddPercent");
    }

    public int GetMaxLevel(int id)
    {
        return table.GetInt(id, "MaxLevel");
    }

    /// <summary>
    /// What reaching this level costs: "Coin", "Jewel" or "Money".
    /// </summary>
    public string GetUpgradeType(int id)
    {
        return table.GetString(id, "UpgradeType");
    }

    public int GetUpgradeCount(int id)
    {
        return table.GetInt(id, "UpgradeCount");
    }
}
