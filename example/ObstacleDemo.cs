// The host's part: runs on over the obstacles and monsters, printing HP, the counters and each monster's state.
using System;
using System.Linq;
using UnityEngine;

public static class ObstacleDemo
{
    static string Status()
    {
        // The monsters built so far: each section's come as the section is laid.
        MonsterBase[] monsters = Scenes.Monsters.ToArray();
        GameData d = GameData.Instance;
        string states = string.Join(", ", monsters.Select(m => m.GetType().Name + " " + (!m.gameObject.activeSelf ? "gone"
            : m.GetComponentInChildren<Animator>().triggers.LastOrDefault() ?? "waiting")));
        return string.Format("HP {0}, coins {1}, jump {2}, cars {3}, bus {4}, fruit {5}; {6}", d.CurPlayerHP, d.CollectCoin,
            d.JumpObstacleCount, d.JumpCarCount, d.BusObstacleCount, d.appleConut + d.bananaConut, states);
    }

    public static void Run()
    {
        Console.WriteLine("== Obstacles, monsters and the firecracker ==");
        string last = null;
        while (!GameData.Instance.IsDead && PlayerController.Instance.transform.position.z < 670)
        {
            EngineLoop.Step();
            string status = Status();
            if (status == last) continue;
            Console.WriteLine(string.Format("z {0,5:F1}: {1}", PlayerController.Instance.transform.position.z, status));
            last = status;
        }
    }
}
