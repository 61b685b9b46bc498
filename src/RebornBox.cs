using UnityEngine;

/// <summary>
/// The box offered when the player dies (GameRebornBox). Reborn brings the player back.
/// </summary>
public class RebornBox : UIBoxBase
{
    public static RebornBox Instance;

    public override void Init()
    {
        Instance = this;
    }

    public override void Hide()
    {
        base.Hide();
        GameUIManager.Instance.Hide(UIBoxType.GameRebornBox);
    }

    public override void Back()
    {
        Hide();
    }

    /// <summary>Full HP again and the run going on; the boss fight resumes through BossManager.Reborn.</summary>
    public void Reborn()
    {
        Hide();
        GameData.Instance.CurPlayerHP = GameData.Instance.MaxPlayerHP;
        GameData.Instance.isStartRun = true;
        BossManager.Instance.Reborn();
    }
}
