using UnityEngine;

/// <summary>
/// Runs space mode, entered through the flying saucer prop.
/// </summary>
public class SpaceGameController : MonoBehaviour
{
    public static SpaceGameController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void EnterSpace()
    {
        GameData.Instance.isSpaceGame = true;
    }
}
