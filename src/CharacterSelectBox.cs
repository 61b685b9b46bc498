using UnityEngine;

/// <summary>
/// Character selection screen, shown with the money box.
/// </summary>
public class CharacterSelectBox : UIBoxBase
{
    public static CharacterSelectBox Instance;

    /// <summary>Button of the characters gift pack.</summary>
    public GameObject aoteJiazhuBtn;
    /// <summary>Button of the new player gift pack.</summary>
    public GameObject newPlayerGiftBtn;
    /// <summary>Set when the pet box was opened from here.</summary>
    public bool isChangeFromPetBox;

    int curIndex;

    public override void Init()
    {
        Instance = this;
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.CharacterSelectBox);
    }

    /// <summary>Hides at once when another box takes over.</summary>
    public void HideNow()
    {
        Hide();
    }

    /// <summary>Back to the main interface, with the money box.</summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        MoneyBox.Instance.Hide();
        UIManager.Instance.Show(UIBoxType.MainInterface);
    }

    /// <summary>Moves to the previous character.</summary>
    public void LeftBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (curIndex > 0)
        {
            curIndex--;
        }
    }

    /// <summary>Goes on to the level selection.</summary>
    public void StartGameOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        HideNow();
        UIManager.Instance.Show(UIBoxType.LevelSelectBox);
    }
}
