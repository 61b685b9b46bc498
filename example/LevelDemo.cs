// The host's part: chooses a level from the level select box, pauses and resumes the run through the
// HUD's pause button, rides the flying saucer, starts a run in WuJin mode, then plays level 3's toad mission.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Walks the menu and runs through clicks sent as messages. It covers level choice, pause and
/// resume in both normal and space play, a WuJin run, and a level 3 run to z 600.
/// </summary>
public static class LevelDemo
{
    /// <summary>
    /// Logs the click with its optional argument, sends the handler to the box's object and runs
    /// half a second of frames.
    /// </summary>
    static void Click(Component box, string handler, object arg = null)
    {
        Console.WriteLine("-- click " + handler + (arg == null ? "" : " " + arg));
        box.SendMessage(handler, arg);
        EngineLoop.Run(0.5f);
    }

    /// <summary>
    /// Prints time, player z, a caption, and both pause flags: GameData's for the normal game and
    /// SpaceGameData's for the space game.
    /// </summary>
    static void Print(string what)
    {
        GameData d = GameData.Instance;
        Console.WriteLine(string.Format("{0,5:F1}s z {1,5:F1}: {2}; paused {3}, space {4} (paused {5})", Time.time,
            PlayerController.Instance.transform.position.z, what, d.IsPause, d.isSpaceGame, SpaceGameData.Instance.IsPause));
    }

    /// <summary>
    /// Locks are matched to levels by index, level = index + 1. An active lock object reads as
    /// "locked".
    /// </summary>
    static void Menu()
    {
        string levels = string.Join(" ", LevelSelectBox.Instance.levelLocks.Select((l, i) => (i + 1) + (l.activeSelf ? " locked" : " open")));
        Console.WriteLine("top box " + UIManager.Instance.curBoxType + ", selected level " + PlayerData.Instance.GetSelectedLevel()
            + ", mode " + PlayerData.Instance.GetGameMode() + "; levels: " + levels);
    }

    /// <summary>
    /// Presses the level info box's start, then waits 1.5 seconds more, 2 in all with the click's
    /// half second, before printing the run flags.
    /// </summary>
    static void StartRun()
    {
        Click(LevelInfoBoxControl.Instance, "StartGameBtOnClick");
        EngineLoop.Run(1.5f);
        Print("run on " + GameData.Instance.isStartRun + ", level " + PlayerData.Instance.GetSelectedLevel() + ", WuJin "
            + GameData.Instance.IsWuJingMode + ", mission " + GameData.Instance.curMissionType);
    }

    public static void Run()
    {
        Console.WriteLine("== Levels, pause, space mode and the game modes ==");
        // The program started on a device whose saved profile is open up to level 2, its guides taken.
        Program.Start(";101|200|300;101;101|101|1|2|0;XunBao;100000;");
        // Two seconds of frames for the menu to come up after the restart.
        EngineLoop.Run(2);
        // Menu is printed after each step, so the log shows which box each click left on top.
        Click(MainInterfaceControl.Instance, "ModeBtOnClick", PlayerData.GameMode.XunBao);
        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        Click(MoneyBox.Instance, "BackOnClick");
        Menu();
        // Level 3 lies beyond the profile's open levels. This click is followed by choosing level
        // 2, which is then started.
        Click(LevelSelectBox.Instance, "LevelBtOnClick", 3);
        Menu();
        Click(LevelSelectBox.Instance, "LevelBtOnClick", 2);
        Menu();
        StartRun();

        // Continue is followed by a counting resume box, hence the 2.5 seconds before the run is
        // printed as resumed.
        Click(PlayerUI.Instance, "PauseBtOnClick");
        EngineLoop.Run(1);
        Print("pause box shown " + GamePauseBox.Instance.gameObject.activeSelf);
        Click(GamePauseBox.Instance, "ContinueBtOnClick");
        Print("resume box counting");
        EngineLoop.Run(2.5f);
        Print("resumed");

        while (!GameData.Instance.isSpaceGame) EngineLoop.Step();
        Print("flying saucer picked up");
        EngineLoop.Run(1);
        // In space, the pause is read from SpaceGameData's own flag, printed beside the normal
        // one.
        Click(PlayerUI.Instance, "PauseBtOnClick");
        EngineLoop.Run(2);
        Print("paused in space");
        Click(GamePauseBox.Instance, "ContinueBtOnClick");
        EngineLoop.Run(2.5f);
        Print("space run resumed");
        while (GameData.Instance.isSpaceGame) EngineLoop.Step();
        Print("back from space");
        EngineLoop.Run(1);
        Print("running");

        // Home from the pause box returns to the menu; the profile is printed after two seconds.
        Click(PlayerUI.Instance, "PauseBtOnClick");
        Click(GamePauseBox.Instance, "HomeBtOnClick");
        EngineLoop.Run(2);
        Menu();
        // Three backs, each followed by the top box it reached.
        for (int i = 0; i < 3; i++)
        {
            Click(MoneyBox.Instance, "BackOnClick");
            Console.WriteLine("top box " + UIManager.Instance.curBoxType);
        }

        // The WuJin run is started the same way; StartRun prints IsWuJingMode for it.
        Click(MainInterfaceControl.Instance, "ModeBtOnClick", PlayerData.GameMode.WuJin);
        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        Menu();
        StartRun();

        Click(PlayerUI.Instance, "PauseBtOnClick");
        Click(GamePauseBox.Instance, "HomeBtOnClick");
        EngineLoop.Run(2);

        // Level 3's mission counts the toads beaten: the firecracker's blast knocks one away.
        Program.Start(";101|200|300;101;101|101|1|3|0;XunBao;100000;");
        EngineLoop.Run(2);
        Click(MainInterfaceControl.Instance, "ModeBtOnClick", PlayerData.GameMode.XunBao);
        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        Click(MoneyBox.Instance, "BackOnClick");
        Click(LevelSelectBox.Instance, "LevelBtOnClick", 3);
        StartRun();
        while (PlayerController.Instance.transform.position.z < 600) EngineLoop.Step();
        Print("toads beaten " + GameData.Instance.KillHaMaCount + ", mission " + GameData.Instance.curMissionType + " " + MissionState.Instance.stateText.text);
    }
}
