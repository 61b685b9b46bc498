using UnityEngine;

/// <summary>
/// The level select box, shown with the money box: one button a level of LevelData, open up to
/// PlayerData's current challenge level.
/// </summary>
public class LevelSelectBox : UIBoxBase
{
    public static LevelSelectBox Instance;

    /// <summary>The lock over each level's button, in LevelData's order; shown while the level is locked.</summary>
    public GameObject[] levelLocks;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
        for (int i = 0; i < levelLocks.Length; i++)
        {
            levelLocks[i].SetActive(i + 1 > PlayerData.Instance.GetCurrentChallengeLevel());
        }
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.LevelSelectBox);
    }

    /// <summary>Back to the character select box.</summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        UIManager.Instance.Show(UIBoxType.CharacterSelectBox);
    }

    /// <summary>A level's button: an open level is selected and saved and its info box opened; a locked one does nothing.</summary>
    public void LevelBtOnClick(int level)
    {
        if (level > PlayerData.Instance.GetCurrentChallengeLevel())
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PlayerData.Instance.SetSelectedLevel(level);
        PlayerData.Instance.SaveData();
        LevelInfoBoxControl.Instance.InitData(level);
        UIManager.Instance.Show(UIBoxType.LevelInfoBox);
    }
}
