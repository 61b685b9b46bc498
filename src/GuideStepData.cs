using UnityEngine;

/// <summary>
/// New-player guide steps, one row per level. Reads Data/GuideStepData.
/// </summary>
public class GuideStepData : SingletonBase<GuideStepData>
{
    private DataTable table = new DataTable("GuideStepData");

    /// <summary>
    /// Steps that finish the level's guide.
    /// </summary>
    public int GetMaxStep(int level)
    {
        return table.GetInt(level, "MaxStep");
    }

    /// <summary>
    /// GuideTextData id of the bubble for step (from 1); 0 for none.
    /// </summary>
    public int GetTextID(int level, int step)
    {
        int[] textIds = ConvertTool.StringToAnyTypeArray<int>(table.GetString(level, "TextIds"), '|');
        if (step < 1 || step > textIds.Length)
        {
            return 0;
        }
        return textIds[step - 1];
    }
}
