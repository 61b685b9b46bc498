using UnityEngine;

/// <summary>
/// Values shared across scenes: the scene being loaded, the readiness flags that LoadingPage waits
/// for, the box the menu opens on, and the box slide positions and time.
/// </summary>
public static class GlobalConst
{
    public static SceneStyle SceneName = SceneStyle.UIScene;
    /// <summary>The first scene, where the menus live.</summary>
    public const SceneStyle SceneLogo = SceneStyle.UIScene;
    public static bool IsReady;
    public static bool IsUIReady;
    public static bool IsSignIn;
    public static UIBoxType ShowBoxType = UIBoxType.MainInterface;

    public static Vector3 ShowPos = Vector3.zero;
    public static Vector3 TopHidePos = new Vector3(0, 1000, 0);
    public static float PlayTime = 0.4f;
}
