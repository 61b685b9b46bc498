using UnityEngine;

/// <summary>
/// Guide bubble tips: text, place, width and portrait. Reads Data/GuideTextData.
/// </summary>
public class GuideTextData : SingletonBase<GuideTextData>
{
    private DataTable table = new DataTable("GuideTextData");

    public string GetText(int id)
    {
        return table.GetString(id, "Text");
    }

    /// <summary>
    /// Bubble local position, stored as "x|y|z".
    /// </summary>
    public Vector3 GetPosition(int id)
    {
        float[] xyz = ConvertTool.StringToAnyTypeArray<float>(table.GetString(id, "Position"), '|');
        Vector3 position = Vector3.zero;
        if (xyz.Length > 0) position.x = xyz[0];
        if (xyz.Length > 1) position.y = xyz[1];
        if (xyz.Length > 2) position.z = xyz[2];
        return position;
    }

    public float GetXScale(int id)
    {
        return table.GetFloat(id, "XScale");
    }

    /// <summary>
    /// Portrait sprite; null when the cell is empty, which keeps the previous portrait.
    /// </summary>
    public string GetRoleImage(int id)
    {
        string roleImage = table.GetString(id, "RoleImage");
        return roleImage.Length == 0 ? null : roleImage;
    }
}
