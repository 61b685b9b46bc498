// The host's part: follows the reborn guide if the run died before the boss, then runs on into the boss
// fight, printing the boss, the attacks, the counters and the labels, until the win and the score box.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the boss part of a run and narrates it. Run is the entry point. Status builds the one-line
/// snapshot that Run prints whenever it changes.
/// </summary>
public static class BossDemo
{
    /// <summary>
    /// Puts the boss, the fight and pause flags, any open dialog, the name hint, the counters and
    /// the on-screen label into one string. Run compares these strings whole, so a change in any
    /// one field makes a new printed line.
    /// </summary>
    static string Status()
    {
        GameData d = GameData.Instance;
        BossManager bosses = BossManager.Instance;
        // Falls back to deadBigBoss when currentBoss is null. That case is then reported as "dead"
        // instead of by its bossState. With neither set, the text reads "no boss".
        BossBase boss = bosses.currentBoss ?? bosses.deadBigBoss;
        // The animation shown is the last trigger recorded on the boss's animator, or "none" when
        // the list is empty.
        string bossText = boss == null ? "no boss" : string.Format("{0} {1}, HP {2}, animation {3}", boss.GetType().Name,
            bosses.currentBoss == null ? "dead" : boss.bossState.ToString(), boss.curHp, boss.bossAnimation.animator.triggers.LastOrDefault() ?? "none");
        // FindObjectOfType only finds an active ShowLabel. When there is none, the label part of
        // the line is left out.
        ShowLabel label = UnityEngine.Object.FindObjectOfType<ShowLabel>();
        DialogBox dialog = DialogBox.Instance;
        // The dialog's text is shown only while a DialogBox exists and its object is active.
        // Otherwise that part is an empty string.
        return string.Format("{0}; fighting {1}, paused {2}{3}{4}; attacks {5} (hit {6}), stones {7}, kills {8}; HP {9}, coins {10}{11}",
            bossText, bosses.IsAttackingBoss, d.IsPause, dialog != null && dialog.gameObject.activeSelf ? ", dialog \"" + dialog.dialogText.text + "\"" : "",
            PlayerUI.Instance.bossNameHint.activeSelf ? ", name hint" : "", d.bossAttackCount, d.hitBossAttackCount, d.bossObsCount,
            d.KillBossCount, d.CurPlayerHP, d.CollectCoin, label != null ? ", label \"" + label.coutText.text + "\"" : "");
    }

    /// <summary>
    /// Expects a run in progress. After a death it presses the reborn guide's button, then steps
    /// frames until the boss fight ends or the player dies. Finally it prints the result and sends
    /// the two "next" handlers that dismiss the ending boxes.
    /// </summary>
    public static void Run()
    {
        Console.WriteLine("== The boss fight ==");
        Transform player = PlayerController.Instance.transform;
        // A death before the boss leaves the reborn guide up. Its button handler is invoked by
        // message, as a tap would invoke it.
        if (GameData.Instance.IsDead)
        {
            // One second of frames lets the death and its guide settle before the camera gap, top
            // box and guide state are read.
            EngineLoop.Run(1);
            Console.WriteLine(string.Format("died at z {0:F0}: camera {1:F0} behind, top box {2}, reborn guide {3}", player.position.z,
                player.position.z - PlayerCamera.Instance.transform.position.z, GameUIManager.Instance.curBoxType, GameGuideBox.Instance.GameRebornGuideGO.activeSelf));
            GameGuideBox.Instance.SendMessage("GameRebornGuideBtnOnClick");
            EngineLoop.Run(1);
            Console.WriteLine(string.Format("reborn: HP {0}, z {1:F0}, camera {2:F1} behind, fog {3}", GameData.Instance.CurPlayerHP, player.position.z,
                player.position.z - PlayerCamera.Instance.transform.position.z, (Color32)RenderSettings.fogColor));
        }
        string last = null;
        // Profile coins are read before the fight so the final line can show them beside the run's
        // own coin count.
        int coins = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
        // Stops after 60 * 60 = 3600 steps at most, or earlier if the player dies.
        for (int frame = 0; frame < 60 * 60 && !GameData.Instance.IsDead; frame++)
        {
            EngineLoop.Step();
            // HasAttackBoss true with IsAttackingBoss false means a fight happened and is over.
            // This is the loop's normal exit.
            if (BossManager.Instance.HasAttackBoss && !BossManager.Instance.IsAttackingBoss) break;
            string status = Status();
            // Unchanged snapshots are skipped, so the log only grows when something in the fight
            // changes.
            if (status == last) continue;
            BossBase boss = BossManager.Instance.currentBoss ?? BossManager.Instance.deadBigBoss;
            // The boss distance is the boss's z minus the player's, and is omitted when no boss
            // exists.
            Console.WriteLine(string.Format("{0,5:F1}s z {1,6:F1}{2}: {3}", Time.time, player.position.z,
                boss == null ? "" : string.Format(", boss {0:F0} ahead", boss.transform.position.z - player.position.z), status));
            last = status;
        }
        Console.WriteLine(string.Format("fight over at z {0:F0}: fighting {1}, kills {2}, HP {3}, coins {4}", player.position.z,
            BossManager.Instance.IsAttackingBoss, GameData.Instance.KillBossCount, GameData.Instance.CurPlayerHP, GameData.Instance.CollectCoin));
        // One more second of frames before the result is printed and the ending boxes are clicked
        // through.
        EngineLoop.Run(1);
        RunDemo.PrintEnd("won, run on " + GameData.Instance.isStartRun + ", profile coins before " + coins);
        // The guide's "next" is sent before the score box's "next", both by message as taps.
        GameGuideBox.Instance.SendMessage("GameEndingScoreNextGuideBtnOnClick");
        ScoreBox.Instance.SendMessage("NextOnClick");
    }
}
