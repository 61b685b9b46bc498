// The host's part: plays the next level, printing the run as it goes, until it dies and is given up.
using System;
using UnityEngine;

public static class RunDemo
{
    /// <summary>
    /// Shows Time.time in a five-wide, one-decimal field, so 7.04 prints as "  7.0s". The fog
    /// colour is cast to Color32 so its channels read 0 to 255. The player, camera and materials
    /// singletons must already exist.
    /// </summary>
    static void Print(string what)
    {
        Transform player = PlayerController.Instance.transform;
        Console.WriteLine(string.Format("{0,5:F1}s {1}: player {2} {3}, camera {4}, fog {5}, curve {6}",
            Time.time, what, player.position, GameData.Instance.CurPlayerState, PlayerCamera.Instance.transform.position,
            (Color32)RenderSettings.fogColor, GameMaterialsController.Instance.curveOffset));
    }

    /// <summary>The score box, with the profile's coins and challenge level.</summary>
    public static void PrintEnd(string what)
    {
        // Needs the game scene's ScoreBox and GameGuideBox; if either instance is null, the member
        // reads throw NullReferenceException.
        ScoreBox box = ScoreBox.Instance;
        GameGuideBox guide = GameGuideBox.Instance;
        Console.WriteLine(string.Format("{0}: score box {1}, coins {2}, score {3}, next button {4}, guides: next {5}, close {6}; profile coins {7}, challenge level {8}",
            what, box.gameObject.activeSelf, box.coinText.text, box.scoreText.text, box.nextButton.activeSelf, guide.GameEndingScoreNextGuideGO.activeSelf,
            guide.GameEndingScoreCloseGuideGO.activeSelf, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin), PlayerData.Instance.GetCurrentChallengeLevel()));
    }

    /// <summary>
    /// Drives one whole level and prints each step. It answers each guide prompt with its drag,
    /// tries pause and the back key once, and lets the player die. It then declines reborn and
    /// closes the score screens back to the menu.
    /// </summary>
    public static void Run()
    {
        Console.WriteLine("== The run: level " + PlayerData.Instance.GetSelectedLevel() + " from the score box's next ==");
        EngineLoop.Run(2);
        Console.WriteLine("game scene ready, top box " + GameUIManager.Instance.curBoxType + ", run on " + GameData.Instance.isStartRun);
        // The drags that make each prompt's move: none, up to jump, down to roll, left, right.
        float[] dx = { 0, 0, 0, -80, 80 }, dy = { 0, 80, -80, 0, 0 };
        GameObject prompt = GameGuideBox.Instance.NewPlayerGuideGO;
        bool paused = false;
        // The bound of 200 on Time.time ends the loop even if the player never dies.
        while (!GameData.Instance.IsDead && Time.time < 200)
        {
            EngineLoop.Step();
            if (!prompt.activeSelf) continue;
            // The player makes the move the prompt shows; a move the player can't make yet is tried again.
            GameGuideType move = prompt.GetComponent<NewPlayerGuide>().curGuideType;
            // (int)move indexes both arrays, so the GameGuideType values must run 0 to 4 in the
            // order above; a higher value throws IndexOutOfRangeException.
            SteerDemo.Drag(dx[(int)move], dy[(int)move]);
            if (prompt.activeSelf) continue;
            Print("prompt " + move + " hidden by its drag, back key taken " + PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent);
            // The pause and back-key check runs only once, after the first prompt that a drag
            // clears.
            if (paused) continue;
            PlayerUI.Instance.SendMessage("PauseBtOnClick");
            EngineLoop.Run(0.5f);
            // After half a unit of engine time in the pause, Escape is put in Input.keysDown,
            // which the line below reports as the back key.
            Input.keysDown.Add(KeyCode.Escape);
            EngineLoop.Run(0.5f);
            Console.WriteLine("paused, then the back key: pause box shown " + GamePauseBox.Instance.gameObject.activeSelf + ", top box " + GameUIManager.Instance.curBoxType);
            paused = true;
        }
        EngineLoop.Run(1);
        Print("ran into the obstacles: HP " + GameData.Instance.CurPlayerHP + ", top box " + GameUIManager.Instance.curBoxType
            + ", reborn guide " + GameGuideBox.Instance.GameRebornGuideGO.activeSelf);

        // Read before declining, so the printout can compare it with the balance after the reborn
        // and score boxes have run.
        int coins = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
        RebornBox.Instance.SendMessage("CloseOnClick");
        EngineLoop.Run(1);
        PrintEnd("reborn declined, profile coins before " + coins);
        GameGuideBox.Instance.SendMessage("GameEndingScoreCloseGuideBtnOnClick");
        ScoreBox.Instance.SendMessage("CloseOnClick");
        EngineLoop.Run(2);
        // countTexts is read by DailyMissionType. This matches the KillBoss, UpgradePet order
        // Scenes builds only while KillBoss is 0.
        Console.WriteLine("back in the menu, top box " + UIManager.Instance.curBoxType + ", profile coins "
            + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin) + ", daily boss kills " + DailyMissionControllor.Instance.countTexts[(int)DailyMissionType.KillBoss].text);
    }
}
