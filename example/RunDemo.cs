// The host's part: plays a level from the menu, printing the run as it goes.
using System;
using UnityEngine;

public static class RunDemo
{
    static void Print(string what)
    {
        Transform player = PlayerController.Instance.transform;
        Console.WriteLine(string.Format("{0,5:F1}s {1}: player {2} {3}, camera {4}, fog {5}, curve {6}",
            Time.time, what, player.position, GameData.Instance.CurPlayerState, PlayerCamera.Instance.transform.position,
            (Color32)RenderSettings.fogColor, GameMaterialsController.Instance.curveOffset));
    }

    public static void Run()
    {
        Console.WriteLine("== The run: level " + PlayerData.Instance.GetSelectedLevel() + " from the level info box ==");
        LevelInfoBoxControl.Instance.SendMessage("StartGameBtOnClick");
        EngineLoop.Run(2);
        Console.WriteLine("game scene ready, top box " + GameUIManager.Instance.curBoxType + ", run on " + GameData.Instance.isStartRun);
        for (int i = 0; i < 4; i++)
        {
            EngineLoop.Run(2.5f);
            Print("running");
        }

        GameUIManager.Instance.Show(UIBoxType.GameResumeBox);
        EngineLoop.Run(1);
        Print("resume box counting, paused " + GameData.Instance.IsPause);
        EngineLoop.Run(2);
        Print("resumed, paused " + GameData.Instance.IsPause);
        EngineLoop.Run(2.5f);
        Print("running");

        GameData.Instance.AddPlayerHP(-GameData.Instance.MaxPlayerHP);
        EngineLoop.Run(3);
        Print("HP " + GameData.Instance.CurPlayerHP + ", dead " + GameData.Instance.IsDead);

        GlobalConst.SceneName = SceneStyle.UIScene;
        GlobalConst.ShowBoxType = UIBoxType.LevelInfoBox;
        LoadingPage.Instance.LoadScene();
        EngineLoop.Run(2);
        Console.WriteLine("back in the menu, top box " + UIManager.Instance.curBoxType);
    }
}
