using UnityEngine;

/// <summary>
/// Track items (props, obstacles, monsters): prefab and what picking one up gives. Reads
/// Data/ItemData.
/// </summary>
public class ItemData : SingletonBase<ItemData>
{
    private DataTable table = new DataTable("ItemData");

    /// <summary>
    /// Prefab name in the item pool.
    /// </summary>
    public string GetPrefabName(int id)
    {
        return table.GetString(id, "PrefabName");
    }

    public int GetAddCoin(int id)
    {
        return table.GetInt(id, "AddCoin");
    }

    public int GetAddScore(int id)
    {
        return table.GetInt(id, "AddScore");
    }

    public int GetAddPower(int id)
    {
        return table.GetInt(id, "AddPower");
    }

    /// <summary>
    /// The pickup sound's name; "" for none.
    /// </summary>
    public string GetSoundName(int id)
    {
        return table.GetString(id, "Sound");
    }
}
