using UnityEngine;

/// <summary>
/// Generates the road sections ahead of the player.
/// </summary>
public class CreateSectionManage : MonoBehaviour
{
    public static CreateSectionManage Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>The reward section placed after a boss dies.</summary>
    public void CreatePropSectionInBossModel()
    {
    }
}
