using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts progress towards the daily missions.
/// </summary>
public class DailyMissionCheckManager : MonoSingletonBase<DailyMissionCheckManager>
{
    public Dictionary<DailyMissionType, int> missionCount = new Dictionary<DailyMissionType, int>();

    public override void Init()
    {
        missionCount.Clear();
    }

    /// <summary>Adds num to the mission's count.</summary>
    public void Check(DailyMissionType type, int num)
    {
        int count;
        missionCount.TryGetValue(type, out count);
        missionCount[type] = count + num;
    }
}
