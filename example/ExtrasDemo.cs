// The host's part: runs on past the butterfly, printing it, the fruit slots, the mission and the HUD's bars.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Steps the run from where the previous part left it until the player passes z 800 or dies. It
/// prints Status each time the string changes.
/// </summary>
public static class ExtrasDemo
{
    static string Status()
    {
        PlayerInfo hud = PlayerInfo.Instance;
        // Only active fruit slots are listed, each as its item type and count text. With none
        // active the brackets are empty.
        string fruits = string.Join(" ", hud.FruitCountArr.Where(f => f.gameObject.activeSelf).Select(f => f.itemType + " " + f.countText.text));
        // Coins laid are counted as placeholders whose objects have gone inactive; Scenes places
        // three of them. The butterfly reads "gone" once its object is inactive.
        return string.Format("butterfly {0} ({6} coins laid), mission ({1}) {2}, fruit [{3}], HP bar {4:F2}, energy bar {5:F2}",
            Scenes.Butterfly.gameObject.activeSelf ? Scenes.Butterfly.selfState.ToString() : "gone", GameData.Instance.curMissionType,
            MissionState.Instance.stateText.text, fruits, hud.hpProgress.progress, hud.energyProgress.progress,
            Scenes.Placeholders.Count(p => !p.gameObject.activeSelf));
    }

    public static void Run()
    {
        Console.WriteLine("== The butterfly, drops, the mission and the HUD ==");
        string last = null;
        // 800 lies beyond the butterfly at z 705 and the last placeholder at z 760, so the loop
        // passes all of them.
        while (!GameData.Instance.IsDead && PlayerController.Instance.transform.position.z < 800)
        {
            EngineLoop.Step();
            string status = Status();
            if (status == last) continue;
            Console.WriteLine(string.Format("z {0,5:F1}: {1}", PlayerController.Instance.transform.position.z, status));
            last = status;
        }
    }
}
