// The host's part: the menu's guides, each reached from the menu on its level, its buttons clicked by their handlers' names.
using System;
using UnityEngine;

public static class GuideDemo
{
    /// <summary>Each level's chain: the buttons the guides' hands point at, in turn.</summary>
    static readonly string[][] Chains =
    {
        new[] { "MainInterfaceStartGameGuideBtnOnClick" },
        new[] { "MainInterfaceUpgradeGuideBtnOnClick", "CharaterDetailGuideBtnOnClick", "BackGuideBtnOnClick", "ModelBoxGuideBtnOnClick" },
        new[] { "MainInterfacePetUpgradeGuideOnClick", "PetDetailUpgradeGuideOnClick", "BackGuideBtnOnClick" },
        new[] { "LeftRoleGuideBtnOnClick", "ModelBoxGuideBtnOnClick", "LevelInfoGuideBtnOnClick" },
    };

    public static void Run()
    {
        for (int level = 1; level <= 4; level++)
        {
            if (level > 1)
            {
                // The program started on a device whose saved profile is at this level.
                Program.Start(";101|200|300;101;101|101|" + level + "|" + level + "|0;XunBao;000000;");
                EngineLoop.Run(2);
                Console.WriteLine("== Guides: level " + level + ", from the main interface's start button ==");
                MainInterfaceControl.Instance.gameObject.SendMessage("EnterModelBtOnClick");
            }
            else Console.WriteLine("== Guides: level 1, on the main interface ==");
            Console.WriteLine(State());
            foreach (string handler in Chains[level - 1])
            {
                PlayDialog();
                PrintGuide(GameGuideBox.Instance);
                Console.WriteLine("-- click " + handler);
                GameGuideBox.Instance.gameObject.SendMessage(handler);
            }
            PlayDialog();
            // Level 4's chain ends on the level-info guide, which starts the level.
            if (level < 4) Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", guide box shown " + GameGuideBox.Instance.gameObject.activeSelf
                + ", actor camera depth " + ActorCameraController.Instance.GetComponent<Camera>().depth + "; " + State());
        }
        EngineLoop.Run(2);
        Console.WriteLine("level " + PlayerData.Instance.GetSelectedLevel() + " run on " + GameData.Instance.isStartRun + "; home, then back twice to the cards");
        PlayerUI.Instance.SendMessage("PauseBtOnClick");
        GamePauseBox.Instance.SendMessage("HomeBtOnClick");
        EngineLoop.Run(2);
        MoneyBox.Instance.SendMessage("BackOnClick");
        MoneyBox.Instance.SendMessage("BackOnClick");
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", guide box shown " + GameGuideBox.Instance.gameObject.activeSelf);
        Console.WriteLine("-- the program started again on the saved profile");
        Program.Start(Program.Profile);
        EngineLoop.Run(2);
    }

    /// <summary>Prints the mask that is on and where the hand goes.</summary>
    static void PrintGuide(GameGuideBox guide)
    {
        string masks = "";
        foreach (Transform child in guide.transform)
            if (child.gameObject.activeSelf && child.name.EndsWith("GuideGO")) masks += child.name + " ";
        Vector3 from = guide.HandGO.transform.localPosition;
        EngineLoop.Run(0.5f);
        Console.WriteLine("guide box shown " + guide.gameObject.activeSelf + ", mask on: " + masks + "hand at " + from + ", 0.5 s later " + guide.HandGO.transform.localPosition);
    }

    /// <summary>Runs frames while the dialog box is shown, printing each line.</summary>
    static void PlayDialog()
    {
        DialogBox box = DialogBox.Instance;
        float start = Time.time;
        string line = null;
        if (!box.gameObject.activeSelf) return;
        while (box.gameObject.activeSelf)
        {
            if (box.dialogText.text != line) Console.WriteLine("  " + box.roleSprite.spriteName + ": " + (line = box.dialogText.text));
            EngineLoop.Step();
        }
        Console.WriteLine("dialog over after " + (Time.time - start).ToString("F1") + " s");
    }

    static string State()
    {
        PlayerData data = PlayerData.Instance;
        return "coins " + data.GetItemNum(PlayerData.ItemType.Coin) + ", jewels " + data.GetItemNum(PlayerData.ItemType.Jewel)
            + ", model states " + string.Join(",", data.GetModelState()) + ", pet states " + string.Join(",", data.GetPetState());
    }
}
