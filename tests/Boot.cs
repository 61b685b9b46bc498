using System.Reflection;
using UnityEngine;

/// <summary>Starts the program afresh: a new engine, the first scene built.</summary>
public static class Boot
{
    /// <summary>Forgets the saved profile, as on a new device.</summary>
    public static void NewProfile()
    {
        typeof(SingletonBase<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.DeleteAll();
    }

    public static void StartFresh()
    {
        EngineLoop.Reset();
        GlobalConst.SceneName = SceneStyle.UIScene;
        GlobalConst.ShowBoxType = UIBoxType.MainInterface;
        GlobalConst.IsReady = GlobalConst.IsUIReady = false;
        Scenes.Register();
        EngineLoop.LoadScene(SceneStyle.UIScene.ToString());
    }
}
