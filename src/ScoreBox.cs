using UnityEngine;

/// <summary>
/// The box at the end of a run (ScoreBox): the run's coins with the character's bonus, added to the
/// profile and saved, and its score. Next (shown after a win, while there is a next level) plays the
/// next level; close goes back to the menu. Their guides show while their flags are on.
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
        // The selected character's bonus is paid on the run's coins: 31 coins at +30% add 40.
        int coins = Mathf.RoundToInt(gameData.CollectCoin * (1 + ModelData.Instance.GetCoinAddPercent(PlayerData.Instance.GetSelectedModel())));
        coinText.text = coins.ToString();
        scoreText.text = gameData.ScoreCount.ToString();
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, coins);
        PlayerData.Instance.SaveData();
        nextButton.SetActive(gameData.isWin && LevelData.Instance.HasLevel(PlayerData.Instance.GetSelectedLevel() + 1));
        if (nextButton.activeSelf && PlayerData.Instance.GetUIGuideState(UIGuideType.GameEndingScoreNextGuide))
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
