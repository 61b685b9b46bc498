// The host's part: the menu's upgrade guide chain, each guide's button clicked by its handler's name.
using System;
using UnityEngine;

public static class GuideDemo
{
    public static void Run()
    {
        GameGuideBox guide = GameGuideBox.Instance;
        Console.WriteLine("== Guides: the upgrade chain from the main interface, level " + PlayerData.Instance.GetCurrentChallengeLevel() + " ==");
        Console.WriteLine("character-detail guide's price: " + Price(guide.goCharaterDetailGuideBtn) + "; " + State());

        Show(guide, UIGuideType.MainInterfaceStartGameGuide);
        Click(guide, "MainInterfaceStartGameGuideBtnOnClick");
        Show(guide, UIGuideType.MainInterfaceUpgradeGuide);
        Click(guide, "MainInterfaceUpgradeGuideBtnOnClick");
        PlayDialog();
        PrintGuide(guide);
        Click(guide, "CharaterDetailGuideBtnOnClick");
        Console.WriteLine(State());
        PlayDialog();
        PrintGuide(guide);
        Click(guide, "BackGuideBtnOnClick");
        ModelInfo card = CharacterSelectBox.Instance.modelInfos[0];
        Console.WriteLine("card: " + card.LVText.text + " [" + card.upgradeText.text + " " + card.upgradeCountText.text + "]");
        PrintGuide(guide);
        Console.WriteLine("guides still due: character detail " + PlayerData.Instance.GetUIGuideState(UIGuideType.CharaterDetailGuide)
            + ", model box " + PlayerData.Instance.GetUIGuideState(UIGuideType.ModelBoxGuide));
    }

    static void Show(GameGuideBox guide, UIGuideType type)
    {
        guide.Show(type);
        PrintGuide(guide);
    }

    static void Click(GameGuideBox guide, string handler)
    {
        Console.WriteLine("-- click " + handler);
        guide.gameObject.SendMessage(handler);
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", selected model " + PlayerData.Instance.GetSelectedModel());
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
        while (box.gameObject.activeSelf)
        {
            if (box.dialogText.text != line) Console.WriteLine("  " + box.roleSprite.spriteName + ": " + (line = box.dialogText.text));
            EngineLoop.Step();
        }
        Console.WriteLine("dialog over after " + (Time.time - start).ToString("F1") + " s");
    }

    static string Price(GameObject button)
    {
        return button.transform.Find("UpgradeCount").GetComponent<EasyFontTextMesh>().text + " " + button.transform.Find("UpgradeType").GetComponent<tk2dSprite>().spriteName;
    }

    static string State()
    {
        PlayerData data = PlayerData.Instance;
        return "coins " + data.GetItemNum(PlayerData.ItemType.Coin) + ", jewels " + data.GetItemNum(PlayerData.ItemType.Jewel)
            + ", model states " + string.Join(",", data.GetModelState());
    }
}
