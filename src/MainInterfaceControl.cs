using UnityEngine;

/// <summary>
/// The menu's main interface; its start button and each game mode's entry enter the character
/// select box. On level 1 the start-game guide points at the start button.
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

    /// <summary>Each game mode's entry (XunBao: the levels; WuJin: endless; TiaoZhan: challenge)
    /// sets and saves its mode, then goes on as the start button does.</summary>
    public void ModeBtOnClick(PlayerData.GameMode mode)
    {
        PlayerData.Instance.SetGameMode(mode);
        PlayerData.Instance.SaveData();
        EnterModelBtOnClick();
    }
}
