using UnityEngine;

/// <summary>
/// The box at the end of a run (ScoreBox): the run's coins, added to the profile and saved, and
/// its score. Next (shown after a win) plays the next level; close goes back to the menu. Their
/// guides show while their flags are on.
/// </summary>
public class ScoreBox : UIBoxBase
{
    public static ScoreBox Instance;

    public EasyFontTextMesh coinText;
    public EasyFontTextMesh scoreText;
    public GameObject nextButton;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
        GameData gameData = GameData.Instance;
        coinText.text = gameData.CollectCoin.ToString();
        scoreText.text = gameData.ScoreCount.ToString();
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, gameData.CollectCoin);
        PlayerData.Instance.SaveData();
        nextButton.SetActive(gameData.isWin);
        if (gameData.isWin && PlayerData.Instance.GetUIGuideState(UIGuideType.GameEndingScoreNextGuide))
        {
            GameGuideBox.Instance.Show(UIGuideType.GameEndingScoreNextGuide);
        }
        else if (PlayerData.Instance.GetUIGuideState(UIGuideType.GameEndingScoreCloseGuide))
        {
            GameGuideBox.Instance.Show(UIGuideType.GameEndingScoreCloseGuide);
        }
    }

    public override void Hide()
    {
        base.Hide();
        GameUIManager.Instance.Hide(UIBoxType.ScoreBox);
    }

    public override void Back()
    {
        CloseOnClick();
    }

    void NextOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PlayerData.Instance.SetSelectedLevel(PlayerData.Instance.GetSelectedLevel() + 1);
        GlobalConst.SceneName = SceneStyle.GameScene;
        LoadingPage.Instance.LoadScene();
    }

    void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameController.Instance.BackToMenu();
    }
}
