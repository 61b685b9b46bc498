using UnityEngine;

/// <summary>
/// The pause box, shown by the HUD's pause button: pauses whichever run is on, the ground run or
/// space mode; continue counts back in through GameResumeBox, home ends the run back to the menu.
/// </summary>
public class GamePauseBox : UIBoxBase
{
    public static GamePauseBox Instance;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
        if (GameData.Instance.isSpaceGame)
        {
            SpaceGameData.Instance.IsPause = true;
        }
        else
        {
            GameData.Instance.IsPause = true;
        }
    }

    public override void Hide()
    {
        base.Hide();
        GameUIManager.Instance.Hide(UIBoxType.GamePauseBox);
    }

    public override void Back()
    {
        ContinueBtOnClick();
    }

    public void ContinueBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        GameUIManager.Instance.Show(UIBoxType.GameResumeBox);
    }

    public void HomeBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameController.Instance.BackToMenu();
    }
}
