using UnityEngine;

/// <summary>
/// The box offered when the player dies (GameRebornBox), with the reborn guide while its flag is on.
/// Reborn brings the player back; closing it gives the run up.
/// </summary>
public class RebornBox : UIBoxBase
{
    public static RebornBox Instance;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
        if (PlayerData.Instance.GetUIGuideState(UIGuideType.GameRebornGuide))
        {
            GameGuideBox.Instance.Show(UIGuideType.GameRebornGuide);
        }
    }

    public override void Hide()
    {
        base.Hide();
        GameUIManager.Instance.Hide(UIBoxType.GameRebornBox);
    }

    public override void Back()
    {
        CloseOnClick();
    }

    /// <summary>Gives up: the run ends on the score box.</summary>
    void CloseOnClick()
    {
        Hide();
        GameController.Instance.GameEnd();
    }

    /// <summary>Full HP again and the run going on from where it stopped, with the camera following,
    /// the section's fog and the shadows back; the boss fight resumes through BossManager.Reborn.</summary>
    public void Reborn()
    {
        Hide();
        GameData.Instance.CurPlayerHP = GameData.Instance.MaxPlayerHP;
        GameData.Instance.isStartRun = true;
        PlayerCamera.Instance.RebornMove();
        FogController.Instance.ResetFog();
        PlayerController.Instance.GetComponent<ShadowController>().Reborn();
        BossManager.Instance.Reborn();
    }
}
