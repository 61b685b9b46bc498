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
    /// <summary>One card a character, in the order of PlayerData's model states.</summary>
    public ModelInfo[] modelInfos;

    int curIndex;

    public override void Init()
    {
        Instance = this;
        ShowCards();
    }

    /// <summary>Turns the actor camera to the characters, refreshes the cards and starts the guide due
    /// on this level: the upgrade chain on level 2, the pet chain on 3, the left-role chain on 4.</summary>
    public override void Show()
    {
        base.Show();
        ActorCameraController.Instance.SetState(ActorCameraController.State.ShowModel);
        ShowCards();
        newPlayerGiftBtn.SetActive(!PlayerData.Instance.GetNewPlayerGiftState());
        int level = PlayerData.Instance.GetCurrentChallengeLevel();
        if (level == 2 && PlayerData.Instance.GetUIGuideState(UIGuideType.CharaterDetailGuide))
            GameGuideBox.Instance.Show(UIGuideType.MainInterfaceUpgradeGuide);
        else if (level == 3 && PlayerData.Instance.GetUIGuideState(UIGuideType.PetDetailUpgradeGuide))
            GameGuideBox.Instance.Show(UIGuideType.MainInterfacePetUpgradeGuide);
        else if (level == 4 && PlayerData.Instance.GetUIGuideState(UIGuideType.LeftRoleGuide))
            GameGuideBox.Instance.Show(UIGuideType.LeftRoleGuide);
    }

    /// <summary>Fills each card from its character's model state; the card in front is ModelInfo.Instance.</summary>
    void ShowCards()
    {
        int[] modelState = PlayerData.Instance.GetModelState();
        for (int i = 0; i < modelInfos.Length; i++)
        {
            modelInfos[i].Init(modelState[i]);
        }
        ModelInfo.Instance = modelInfos[curIndex];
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
        ModelInfo.Instance = modelInfos[curIndex];
    }

    public void NewPlayerGiftBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIManager.Instance.Show(UIBoxType.NewPlayerGiftBox);
    }

    /// <summary>Goes on to the level selection, with the current level's info box open.</summary>
    public void StartGameOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        HideNow();
        UIManager.Instance.Show(UIBoxType.LevelSelectBox);
        LevelInfoBoxControl.Instance.InitData(PlayerData.Instance.GetCurrentChallengeLevel());
        UIManager.Instance.Show(UIBoxType.LevelInfoBox);
    }
}
