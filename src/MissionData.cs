using UnityEngine;

/// <summary>
/// Level missions. Reads Data/MissionData.
/// </summary>
public class MissionData : SingletonBase<MissionData>
{
    private DataTable table = new DataTable("MissionData");

    /// <summary>
    /// The mission's MissionCheckManager.CheckType (named in the table) as its number.
    /// </summary>
    public int GetCheckType(int id)
    {
        string cell = table.GetString(id, "CheckType");
        if (cell.Length == 0)
        {
            return (int)MissionCheckManager.CheckType.None;
        }
        return (int)ConvertTool.ConvertTo<MissionCheckManager.CheckType>(cell);
    }
}
