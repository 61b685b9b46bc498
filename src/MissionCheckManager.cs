/// <summary>
/// mission check manager. Singleton
/// </summary>
public class MissionCheckManager : SingletonBase<MissionCheckManager>
{
    #region variable

    /// <summary>
    /// Values are cast directly from the int that MissionData returns, so these numbers must match
    /// the mission data.
    /// </summary>
    public enum CheckType
    {
        GetCoin = 1,
        GetScore = 2,
        HitBowie = 3,
        KillHaMa = 4,
        KillBianFu = 5,
        KillHeichihei = 6,
        KillZhizhu = 7,
        KillWugong = 8,
        KillEyu = 9,
        KillMeiNv = 10,
        HitBossLeftHP = 11,
        Jump = 12,
        Roll = 13,
        LimitTime = 14,
        None = 15
    }

    private int missionId;
    private int curCheckType;
    private float missionNum;

    #endregion

    #region Public function
    public void Init()
    {
        // Outside XunBao mode no mission is tracked, and the mission type is marked None for the
        // game.
        if (PlayerData.Instance.GetGameMode() != PlayerData.GameMode.XunBao.ToString())
        {
            GameData.Instance.curMissionType = CheckType.None;
            return;
        }

        missionId = LevelData.Instance.GetMissionId(PlayerData.Instance.GetSelectedLevel());
        curCheckType = MissionData.Instance.GetCheckType(missionId);
        // Resets the running value for the new level.
        missionNum = 0;

        GameData.Instance.curMissionType = (CheckType)curCheckType;
    }

    public void Check(CheckType checkType, float num)
    {
        if (PlayerData.Instance.GetGameMode() != PlayerData.GameMode.XunBao.ToString())
        {
            return;
        }

        // Ignores events that are not the current mission's check type.
        if (curCheckType != (int)checkType)
        {
            return;
        }

        if (IsAddNum(checkType))
        {
            missionNum += num;
        }
        else
        {
            // IsAddNum returns false for every type, so the latest value replaces the previous
            // one; for example, GetScore 120 then 90 leaves 90.
            missionNum = num;
        }

        MissionState.Instance.UpdateState(missionNum);
    }


    private bool IsAddNum(CheckType checkType)
    {
        return false;
    }

    #endregion
}
