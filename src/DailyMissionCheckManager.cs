using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts progress towards the daily missions. The counts are kept in the profile, so they
/// outlast the scene and are saved with it.
/// </summary>
public class DailyMissionCheckManager : MonoSingletonBase<DailyMissionCheckManager>
{
    public Dictionary<DailyMissionType, int> missionCount
    {
        get { return PlayerData.Instance.GetDailyMissionCount(); }
    }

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
