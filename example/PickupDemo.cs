// The host's part: runs a level over the track's props, printing what each pickup changes.
using System;
using UnityEngine;

/// <summary>
/// Starts a level and prints each change the pickups make, up to the space prop. It then compares
/// coins counted with coins picked up.
/// </summary>
public static class PickupDemo
{
    /// <summary>
    /// A power-up is listed while its timer is above zero; space is listed while the space game
    /// runs.
    /// </summary>
    static string Status()
    {
        GameData data = GameData.Instance;
        PlayerController player = PlayerController.Instance;
        return string.Format("coins {0}, score {1}, energy {2}, HP {3}, state {4}, lane {5}, power-ups:{6}{7}{8}{9}{10}",
            data.CollectCoin, data.ScoreCount, data.CurEnergyNum, data.CurPlayerHP, data.CurPlayerState, player.laneType,
            player.magnetTime > 0 ? " magnet" : "", player.speedUpTime > 0 ? " speed-up" : "",
            player.enlargeTime > 0 ? " enlarged" : "", player.protectShieldTime > 0 ? " shield" : "", data.isSpaceGame ? " space" : "");
    }

    public static void Run()
    {
        Console.WriteLine("== Pickups and power-ups ==");
        // From character select straight to the level info box's start, then two seconds for the
        // run to begin.
        CharacterSelectBox.Instance.SendMessage("StartGameOnClick");
        LevelInfoBoxControl.Instance.SendMessage("StartGameBtOnClick");
        EngineLoop.Run(2);
        GameData d = GameData.Instance;
        // Rates print as percentages, so 0.2 shows as "20%".
        Console.WriteLine(string.Format("pet {0}, character {1}: coin double chance {2:0%}, score double chance {3:0%}, coins +{4:0%} at the end; HUD at the start: HP bar {5:F2}, energy bar {6:F2}",
            PetData.Instance.GetName(PlayerData.Instance.GetSelectedPet()), ModelData.Instance.GetName(PlayerData.Instance.GetSelectedModel()),
            d.coinDoubleRate, d.scoreDoubleRate, ModelData.Instance.GetCoinAddPercent(PlayerData.Instance.GetSelectedModel()), PlayerInfo.Instance.hpProgress.progress, PlayerInfo.Instance.energyProgress.progress));
        string last = null;
        // Ends at the space prop, or at 200 seconds of game time if that is never reached.
        while (!GameData.Instance.isSpaceGame && Time.time < 200)
        {
            EngineLoop.Step();
            string status = Status();
            if (status == last) continue;
            Console.WriteLine(string.Format("z {0,5:F1} y {1:F1}: {2}", PlayerController.Instance.transform.position.z, PlayerController.Instance.transform.position.y, status));
            last = status;
        }
        int picked;
        // picked stays 0 when no coin pickups were counted, since TryGetValue then outputs the
        // default.
        DailyMissionCheckManager.Instance.missionCount.TryGetValue(DailyMissionType.GetCoin, out picked);
        // Coins counted minus coins picked is read as the pet's doubling. For example, 11 counted
        // for 9 picked gives 2.
        Console.WriteLine("coins " + d.CollectCoin + " for " + picked + " coins picked up: the pet's doubles added " + (d.CollectCoin - picked)
            + ", pet particle played " + PlayerController.Instance.petPS.isPlaying);
        // Expects a ProtectShieldProp still active in the scene; FindObjectOfType only returns
        // active objects.
        Console.WriteLine("the shield refused while enlarged is still on the track at z " + UnityEngine.Object.FindObjectOfType<ProtectShieldProp>().transform.position.z);
    }
}
