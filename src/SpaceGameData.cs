using UnityEngine;

/// <summary>
/// Space mode's run state.
/// </summary>
public class SpaceGameData : MonoBehaviour
{
    public static SpaceGameData Instance;

    public bool IsPause { get; set; }

    void Awake()
    {
        Instance = this;
    }
}
