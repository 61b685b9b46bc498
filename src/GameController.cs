using UnityEngine;

/// <summary>
/// Starts the run once the game scene has loaded.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Called by LoadingPage when the game scene is ready.</summary>
    public void StartFromLoading()
    {
        BossManager.Instance.Init();
        MissionCheckManager.Instance.Init();
        DropItemManager.Instance.Init();
        GameData.Instance.isStartRun = true;
    }
}
