using UnityEngine;

/// <summary>
/// The daily mission panel of the menu.
/// </summary>
public class DailyMissionControllor : MonoBehaviour
{
    public static DailyMissionControllor Instance;

    /// <summary>The count of each daily mission, in DailyMissionType order.</summary>
    public EasyFontTextMesh[] countTexts;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SetData();
    }

    /// <summary>Refreshes the panel after progress changes.</summary>
    public void SetData()
    {
        for (int i = 0; i < countTexts.Length; i++)
        {
            int count;
            DailyMissionCheckManager.Instance.missionCount.TryGetValue((DailyMissionType)i, out count);
            countTexts[i].text = count.ToString();
        }
    }
}
