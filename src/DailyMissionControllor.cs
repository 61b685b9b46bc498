using UnityEngine;

/// <summary>
/// The daily mission panel of the menu.
/// </summary>
public class DailyMissionControllor : MonoBehaviour
{
    public static DailyMissionControllor Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Refreshes the panel after progress changes.</summary>
    public void SetData()
    {
    }
}
