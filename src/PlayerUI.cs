using UnityEngine;

/// <summary>
/// The in-game HUD box (GamePlayerUI): the pause button, the boss-mode button and the boss name hint.
/// </summary>
public class PlayerUI : UIBoxBase
{
    public static PlayerUI Instance;

    public GameObject bossModelButton;
    public GameObject bossNameHint;

    public override void Init()
    {
        Instance = this;
    }

    public override void Hide()
    {
        base.Hide();
        GameUIManager.Instance.Hide(UIBoxType.GamePlayerUI);
    }

    public override void Back()
    {
    }

    public void PauseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameUIManager.Instance.Show(UIBoxType.GamePauseBox);
    }

    public void HideBossModelButton()
    {
        if (bossModelButton != null) bossModelButton.SetActive(false);
    }

    public void ShowBossNameHint()
    {
        if (bossNameHint != null) bossNameHint.SetActive(true);
    }
}
