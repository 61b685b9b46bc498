using System;
using UnityEngine;

/// <summary>
/// Small shared helpers: where a drop lands, and how many upgrades the player can pay for now.
/// </summary>
public static class ToolController
{
    /// <summary>The point radius away from startPos at angle degrees (0 is right, 90 is up).</summary>
    public static Vector3 GetDropPosition(Vector3 startPos, float radius, float angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        return startPos + new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0) * radius;
    }

    /// <summary>How many levels in a row the character can be raised with the coins and jewels held;
    /// each step costs what the next level's row says.</summary>
    public static int GetTipCounnt(int modelId)
    {
        int maxLevel = ModelData.Instance.GetMaxLevel(IDTool.GetShowModelId(modelId));
        return CountAffordable(modelId, maxLevel, id => ModelData.Instance.GetUpgradeType(id + 1), id => ModelData.Instance.GetUpgradeCount(id + 1));
    }

    /// <summary>The same for a pet; each step costs what the pet's current row says.</summary>
    public static int GetPetTipCounnt(int petId)
    {
        return CountAffordable(petId, PetData.Instance.GetMaxLevel(petId), PetData.Instance.GetCostType, PetData.Instance.GetCostCount);
    }

    static int CountAffordable(int id, int maxLevel, Func<int, string> costType, Func<int, int> costCount)
    {
        int coin = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
        int jewel = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
        int count = 0;
        for (; IDTool.GetModelLevel(id) < maxLevel; id++, count++)
        {
            int cost = costCount(id);
            if (costType(id) == "Coin" && cost <= coin)
            {
                coin -= cost;
            }
            else if (costType(id) == "Jewel" && cost <= jewel)
            {
                jewel -= cost;
            }
            else
            {
                break;
            }
        }
        return count;
    }
}
