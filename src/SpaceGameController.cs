using System.Collections;
using UnityEngine;

/// <summary>
/// Runs space mode, entered through the flying saucer prop: the ground run is held while the space
/// run lasts, on its own pause flag.
/// </summary>
public class SpaceGameController : MonoBehaviour
{
    public static SpaceGameController Instance;

    /// <summary>Seconds the space run lasts, counted while it is not paused.</summary>
    public float spaceTime;

    void Awake()
    {
        Instance = this;
    }

    public void EnterSpace()
    {
        GameData.Instance.IsPause = true;
        GameData.Instance.isSpaceGame = true;
        SpaceGameData.Instance.IsPause = false;
        StartCoroutine(IESpaceRun());
    }

    IEnumerator IESpaceRun()
    {
        float time = 0;
        while (time < spaceTime)
        {
            yield return null;
            if (!SpaceGameData.Instance.IsPause)
            {
                time += Time.deltaTime;
            }
        }
        GameData.Instance.isSpaceGame = false;
        GameData.Instance.IsPause = false;
    }
}
