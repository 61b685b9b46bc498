using UnityEngine;

/// <summary>
/// The menu's main interface; its start button enters the character select box. On level 1 the
/// start-game guide points at it.
/// </summary>
public class MainInterfaceControl : UIBoxBase
{
    public static MainInterfaceControl Instance;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
        if (PlayerData.Instance.GetCurrentChallengeLevel() == 1 && PlayerData.Instance.GetUIGuideState(UIGuideType.MainInterfaceStartGameGuide))
        {
            GameGuideBox.Instance.Show(UIGuideType.MainInterfaceStartGameGuide);
        }
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.MainInterface);
    }

    public override void Back()
    {
    }

    public void EnterModelBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        UIManager.Instance.Show(UIBoxType.MoneyBox);
        UIManager.Instance.Show(UIBoxType.CharacterSelectBox);
    }
}
