// The host's part: starts the first scene and runs frames, printing what happens.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // A fixed seed, so that each run plays out the same.
        UnityEngine.Random.InitState(3);
        Scenes.Register();
        EngineLoop.LoadScene(SceneStyle.UIScene.ToString());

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
    }
}
