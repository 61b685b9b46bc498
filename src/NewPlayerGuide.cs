using UnityEngine;

/// <summary>
/// The in-game tutorial prompt: one object per GameGuideType, indexed by the type.
/// isFinishNewPlayerGuide is set once the level's guide steps are done.
/// </summary>
public class NewPlayerGuide : MonoBehaviour
{
    public bool isFinishNewPlayerGuide;
    public GameObject[] guideArr;
    public GameGuideType curGuideType;

    public void Show(GameGuideType gameGuideType)
    {
        curGuideType = gameGuideType;
        if (guideArr == null) return;
        for (int i = 0; i < guideArr.Length; i++)
        {
            if (guideArr[i] != null) guideArr[i].SetActive(i == (int)gameGuideType);
        }
    }
}
