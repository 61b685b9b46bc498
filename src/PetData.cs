using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pets, one row per id type * 100 + level (levels from 0, not yet summoned). The cost in a row
/// is the cost of going from that level to the next. Reads Data/PetData.
/// </summary>
public class PetData : SingletonBase<PetData>
{
    private DataTable table = new DataTable("PetData");

    /// <summary>
    /// Number of rows.
    /// </summary>
    public int GetDataRow()
    {
        return table.RowCount;
    }

    /// <summary>
    /// One id per pet type, in table order: the player's id for that type, or type * 100 when the
    /// player has none.
    /// </summary>
    public int[] GetAllPetIds()
    {
        List<int> types = new List<int>();
        for (int i = 0; i < table.Ids.Count; i++)
        {
            int type = IDTool.GetModelType(int.Parse(table.Ids[i]));
            if (!types.Contains(type))
            {
                types.Add(type);
            }
        }

        int[] petState = PlayerData.Instance.GetPetState();
        int[] allPetIds = new int[types.Count];
        for (int i = 0; i < types.Count; i++)
        {
            allPetIds[i] = types[i] * 100;
            for (int j = 0; j < petState.Length; j++)
            {
                if (IDTool.GetModelType(petState[j]) == types[i])
                {
                    allPetIds[i] = petState[j];
                }
            }
        }
        return allPetIds;
    }

    /// <summary>
    /// How many pet types the player has summoned (level above 0).
    /// </summary>
    public int HasPetCount()
    {
        int count = 0;
        int[] allPetIds = GetAllPetIds();
        for (int i = 0; i < allPetIds.Length; i++)
        {
            if (IDTool.GetModelLevel(allPetIds[i]) > 0)
            {
                count++;
            }
        }
        return count;
    }

    public string GetName(int id)
    {
        return table.GetString(id, "Name");
    }

    public string GetDes(int id)
    {
        return table.GetString(id, "Des");
    }

    /// <summary>
    /// Sprite of the pet's icon.
    /// </summary>
    public string GetIconName(int id)
    {
        return table.GetString(id, "IconName");
    }

    /// <summary>
    /// Prefab name in the model pool.
    /// </summary>
    public string GetPrefableName(int id)
    {
        return table.GetString(id, "PrefableName");
    }

    /// <summary>
    /// Sound name stem; the show sound is this plus "Show".
    /// </summary>
    public string GetShowSoundName(int id)
    {
        return table.GetString(id, "ShowSoundName");
    }

    /// <summary>
    /// Skill text; each "S" stands for the percentage.
    /// </summary>
    public string GetSkill1Desc(int id)
    {
        return table.GetString(id, "Skill1Desc");
    }

    /// <summary>
    /// Skill value as a fraction: 0.25 is 25%.
    /// </summary>
    public float GetSkill1Percent(int id)
    {
        return table.GetFloat(id, "Skill1Percent");
    }

    public int GetMaxLevel(int id)
    {
        return table.GetInt(id, "MaxLevel");
    }

    /// <summary>
    /// What the next level costs: "Coin" or "Jewel".
    /// </summary>
    public string GetCostType(int id)
    {
        return table.GetString(id, "CostType");
    }

    public int GetCostCount(int id)
    {
        return table.GetInt(id, "CostCount");
    }
}
