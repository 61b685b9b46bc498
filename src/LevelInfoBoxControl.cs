using UnityEngine;

/// <summary>
/// Info box of one level, from which the run starts.
/// </summary>
public class LevelInfoBoxControl : UIBoxBase
{
    public static LevelInfoBoxControl Instance;

    int level;

    public override void Init()
    {
        Instance = this;
    }

    /// <summary>Sets the level the box is for; call before Show.</summary>
    public void InitData(int level)
    {
        this.level = level;
    }

    /// <summary>On challenge level 4 the level-info guide, while due, points at the start button.</summary>
    public override void Show()
    {
        base.Show();
        if (PlayerData.Instance.GetCurrentChallengeLevel() == 4 && PlayerData.Instance.GetUIGuideState(UIGuideType.LevelInfoGuide))
        {
            GameGuideBox.Instance.Show(UIGuideType.LevelInfoGuide);
        }
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.LevelInfoBox);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    /// <summary>Loads the game scene for the box's level.</summary>
    public void StartGameBtOnClick()
    {
        PlayerData.Instance.SetSelectedLevel(level);
        GlobalConst.SceneName = SceneStyle.GameScene;
        LoadingPage.Instance.LoadScene();
    }
}
