using UnityEngine;

/// <summary>Starts the program afresh: a new engine, the first scene built.</summary>
public static class Boot
{
    public static void StartFresh()
    {
        EngineLoop.Reset();
        GlobalConst.SceneName = SceneStyle.UIScene;
        GlobalConst.IsReady = GlobalConst.IsUIReady = false;
        Scenes.Register();
        EngineLoop.LoadScene(SceneStyle.UIScene.ToString());
    }
}
