// The host's part: starts the first scene and runs frames, printing what happens.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>The saved profile the device holds, in PlayerData's format: balances; characters; pets; the selected
    /// character, pet and level, the challenge level, the month card's month; the mode; the gift flags; the guides taken.</summary>
    public const string Profile = "Coin=4000,Jewel=150;102|200|300;101;102|101|1|1|0;XunBao;000000;";

    /// <summary>GlobalConst's values as a new start of the program holds them.</summary>
    static readonly FieldInfo[] Shared = typeof(GlobalConst).GetFields().Where(f => !f.IsLiteral).ToArray();
    static readonly object[] AtStart = Shared.Select(f => f.GetValue(null)).ToArray();

    public static void Main()
    {
        // A fixed seed, so that each run plays out the same.
        UnityEngine.Random.InitState(3);
        Scenes.Register();
        Start(Profile);

        Console.WriteLine("== Boot: the loading page, then the menu ==");
        LoadingPage page = UnityEngine.Object.FindObjectOfType<LoadingPage>();
        Material bar = page.progressRender.material;
        int shown = -1;
        for (int frame = 1; frame <= 120 && page.gameObject.activeSelf; frame++)
        {
            EngineLoop.Step();
            // The bar's _YOffset runs from 0.1 at 0% to 0.3 at 100%.
            int progress = Mathf.RoundToInt((bar.GetFloat("_YOffset") - 0.1f) / 0.2f * 100);
            if (progress != shown && (progress % 25 == 0 || progress == 100))
                Console.WriteLine("frame " + frame + ": loading " + progress + "%");
            shown = progress;
        }
        Console.WriteLine("MainInterface shown: " + MainInterfaceControl.Instance.gameObject.activeSelf
            + ", top box: " + UIManager.Instance.curBoxType + ", music: " + AudioManger.Instance.curMusic);
        GuideDemo.Run();
        MenuDemo.Run();
        GiftDemo.Run();
        PickupDemo.Run();
        SteerDemo.Run();
        ObstacleDemo.Run();
        ExtrasDemo.Run();
        BossDemo.Run();
        RunDemo.Run();
        LevelDemo.Run();
    }

    /// <summary>Starts the program afresh on a device whose storage holds this profile: what an earlier start held in
    /// memory is gone, PlayerData reads the storage again, and the first scene is built.</summary>
    public static void Start(string profile)
    {
        EngineLoop.Reset();
        for (int i = 0; i < Shared.Length; i++) Shared[i].SetValue(null, AtStart[i]);
        PlayerPrefs.SetString("PlayerData", profile);
        typeof(SingletonBase<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        EngineLoop.LoadScene(SceneStyle.UIScene.ToString());
    }
}
