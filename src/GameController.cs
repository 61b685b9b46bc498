using UnityEngine;

/// <summary>
/// Sets the game scene up, starts the run once the scene has loaded, offers reborn when the
/// player's HP runs out, and ends the run on the score box.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    void Awake()
    {
        Instance = this;
        GameData.Instance.PlayerHPEvent += PlayerHPChange;
        GlobalConst.IsReady = true;
    }

    /// <summary>Called by LoadingPage when the game scene is ready.</summary>
    public void StartFromLoading()
    {
        GameData gameData = GameData.Instance;
        string gameMode = PlayerData.Instance.GetGameMode();
        gameData.isTiaoZhanModel = gameMode == PlayerData.GameMode.TiaoZhan.ToString();
        gameData.IsWuJingMode = gameMode == PlayerData.GameMode.WuJin.ToString();
        gameData.selectedModelType = IDTool.GetModelType(PlayerData.Instance.GetSelectedModel());
        gameData.selectedPetType = IDTool.GetModelType(PlayerData.Instance.GetSelectedPet());
        // The pet's skill text says which of the two doubles its percent raises.
        int petId = PlayerData.Instance.GetSelectedPet();
        string petSkill = PetData.Instance.GetSkill1Desc(petId);
        gameData.coinDoubleRate = petSkill.StartsWith("金币双倍") ? PetData.Instance.GetSkill1Percent(petId) : 0;
        gameData.scoreDoubleRate = petSkill.StartsWith("积分双倍") ? PetData.Instance.GetSkill1Percent(petId) : 0;
        gameData.CurPlayerHP = gameData.MaxPlayerHP;
        gameData.CurEnergyNum = 0;
        BossManager.Instance.Init();
        MissionCheckManager.Instance.Init();
        DropItemManager.Instance.Init();
        PlayerCamera.Instance.StartGame();
        gameData.CurPlayerState = PlayerState.Normal;
        gameData.isStartRun = true;
    }

    void PlayerHPChange(float hp)
    {
        if (hp > 0 || !GameData.Instance.isStartRun)
        {
            return;
        }
        GameData.Instance.isStartRun = false;
        PlayerCamera.Instance.GameEndMove();
        FogController.Instance.SetGameEndFog();
        PlayerController.Instance.GetComponent<ShadowController>().Dead();
        if (BossModelBulletManager.Instance.isFiring)
        {
            BossModelBulletManager.Instance.StopFire();
        }
        GameUIManager.Instance.Show(UIBoxType.GameRebornBox);
    }

    /// <summary>The level's boss is beaten: the run ends, and the challenge level goes up one if this was it and LevelData holds the next.</summary>
    public void Win()
    {
        GameData.Instance.isWin = true;
        PlayerData playerData = PlayerData.Instance;
        if (playerData.GetSelectedLevel() == playerData.GetCurrentChallengeLevel() && LevelData.Instance.HasLevel(playerData.GetCurrentChallengeLevel() + 1))
        {
            playerData.SetCurrentChallengeLevel(playerData.GetCurrentChallengeLevel() + 1);
        }
        GameEnd();
    }

    /// <summary>Stops the run and shows the score box.</summary>
    public void GameEnd()
    {
        GameData.Instance.isStartRun = false;
        GameUIManager.Instance.Show(UIBoxType.ScoreBox);
    }

    /// <summary>Ends the run and goes back to the menu on the level info box.</summary>
    public void BackToMenu()
    {
        GlobalConst.SceneName = SceneStyle.UIScene;
        GlobalConst.ShowBoxType = UIBoxType.LevelInfoBox;
        LoadingPage.Instance.LoadScene();
    }
}
