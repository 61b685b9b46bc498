using UnityEngine;

/// <summary>
/// Reads model and pet ids, which are type * 100 + level (level 0: not yet summoned).
/// </summary>
public class IDTool
{
    /// <summary>
    /// The type part: 203 gives 2.
    /// </summary>
    public static int GetModelType(int id)
    {
        return id / 100;
    }

    /// <summary>
    /// The level part: 203 gives 3, 200 gives 0.
    /// </summary>
    public static int GetModelLevel(int id)
    {
        return id % 100;
    }

    /// <summary>
    /// The row to show for an id: a not yet summoned id (level 0) shows its level 1 row, so 200
    /// gives 201. Other ids show themselves.
    /// </summary>
    public static int GetShowModelId(int id)
    {
        if (GetModelLevel(id) == 0)
        {
            return GetModelType(id) * 100 + 1;
        }
        return id;
    }
}
