using UnityEngine;

/// <summary>
/// Shows the level mission's progress during the run.
/// </summary>
public class MissionState : MonoBehaviour
{
    public static MissionState Instance;

    public EasyFontTextMesh stateText;
    public float missionNum;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateState(float missionNum)
    {
        this.missionNum = missionNum;
        if (stateText != null) stateText.text = ((int)missionNum).ToString();
    }
}
