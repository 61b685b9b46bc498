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

    /// <summary>Boots, then starts the selected level from the level info box as a user does;
    /// offTrack moves the player to the left lane, away from the track's props.</summary>
    public static void StartLevel(bool offTrack = false)
    {
        NewProfile();
        StartFresh();
        EngineLoop.Run(2);
        LevelInfoBoxControl.Instance.SendMessage("StartGameBtOnClick");
        EngineLoop.Run(2);
        if (offTrack)
        {
            PlayerController.Instance.laneType = LaneType.Left;
            PlayerController.Instance.transform.position += new Vector3(-1.7f, 0, 0);
            EngineLoop.Step();
        }
    }
}
