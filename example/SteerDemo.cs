// The host's part: steers the run with drags over the slide area, as a finger would, printing the lane,
// the state, HP and ItemTypeCheck's counters.
using System;
using UnityEngine;

public static class SteerDemo
{
    static string last;

    static string Status()
    {
        GameData d = GameData.Instance;
        PlayerController p = PlayerController.Instance;
        bool moving = Mathf.Abs(p.transform.position.x - ((int)p.laneType - 1) * 1.7f) > 0.01f;
        ObstacleBase shielded = Scenes.ShieldedObstacle;
        return string.Format("lane {0}{1}, state {2}, HP {3}, jump obstacles {4}, roll obstacles {5}; the obstacle at z 450 {6}",
            p.laneType, moving ? " (moving)" : "", d.CurPlayerState, d.CurPlayerHP, d.JumpObstacleCount, d.RollObstacleCount,
            shielded == null ? "not laid" : !shielded.gameObject.activeSelf ? "gone" : shielded.transform.position.z > 450 ? "flying off" : "standing");
    }

    static void Print(string what)
    {
        last = Status();
        Vector3 pos = PlayerController.Instance.transform.position;
        Console.WriteLine(string.Format("z {0,5:F1} x {1,4:F1} height {2:F1}{3}: {4}", pos.z, pos.x, PlayerController.Instance.GetJumpHight(), what, last));
    }

    /// <summary>Runs on to z, printing each change.</summary>
    static void RunTo(float z)
    {
        while (PlayerController.Instance.transform.position.z < z)
        {
            EngineLoop.Step();
            if (Status() != last) Print("");
        }
    }

    /// <summary>A finger's drag over the slide area, by dx, dy px.</summary>
    public static void Drag(float dx, float dy)
    {
        Input.mousePosition = new Vector3(400, 240, 0);
        PlayerController.Instance.SendMessage("SlideOnDown");
        Input.mousePosition += new Vector3(dx, dy, 0);
        PlayerController.Instance.SendMessage("SlideOnUp");
    }

    /// <summary>Runs on to z, then drags dx, dy px over the slide area.</summary>
    static void DragAt(float z, float dx, float dy)
    {
        RunTo(z);
        Drag(dx, dy);
        Print(string.Format(" drag ({0}, {1}) px", dx, dy));
    }

    public static void Run()
    {
        Console.WriteLine("== Steering: drags change lane, jump and roll ==");
        Console.WriteLine("ahead: an obstacle at z 450 (right lane, met enlarged and shielded), one at z 468 (right lane), a jump obstacle at 472 and a roll obstacle 1.25 high at 486 (middle)");
        Print("");
        DragAt(450, 0, 20);
        DragAt(461, -80, 0);
        DragAt(466, 0, 80);
        DragAt(480, 0, -80);
        DragAt(493, 80, 0);
        RunTo(500);
    }
}
