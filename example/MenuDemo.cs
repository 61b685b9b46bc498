// The host's part: a walk through the menu, clicking as a user clicks (the handler's name sent to the box).
using System;
using UnityEngine;

/// <summary>
/// Clicks through the character cards, the summon offers, the back key, a character upgrade and the
/// pet box. The profile balances and saved states are printed along the way.
/// </summary>
public static class MenuDemo
{
    /// <summary>
    /// Expects the menu on level 1 with the start-game guide showing. The saved model and pet
    /// states are printed at the end.
    /// </summary>
    public static void Run()
    {
        Console.WriteLine("== Menu: characters and pets ==");
        PlayerData data = PlayerData.Instance;
        Console.WriteLine("profile: " + Balances());

        // On level 1 the start-game guide's hand points at the main interface's start button.
        Click(GameGuideBox.Instance, "MainInterfaceStartGameGuideBtnOnClick");
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", actor camera at " + ActorCameraController.Instance.transform.localPosition);
        // Each card is printed as shown; its HP is the count of active pips.
        foreach (ModelInfo card in CharacterSelectBox.Instance.modelInfos) PrintCard(card);

        // Cards are used by position: 1 is summoned for coins, 2 for jewels, and 0 is opened and
        // upgraded.
        ModelInfo[] cards = CharacterSelectBox.Instance.modelInfos;
        // The price in the caption is fixed text; the card's own cost text is what PrintCard
        // reads.
        Console.WriteLine("-- summon " + cards[1].LVText.text + " (5000 coins)");
        Click(cards[1], "UpgradeOnClick");
        // The offer raised by the summon is printed with the top box and the backdrop's alpha.
        Console.WriteLine("offer shown: " + GiftBox.Instance.titleText.text + " (top box " + UIManager.Instance.curBoxType + ", backdrop alpha " + Backdrop() + "); " + Balances());
        Click(GiftBox.Instance, "BuyBtnOnClick");
        Console.WriteLine("bought, billing answered unpaid: " + Balances() + ", offer open " + GiftBox.Instance.gameObject.activeSelf + ", card " + cards[1].LVText.text);
        Console.WriteLine("-- the back key");
        // Adding Escape to the key-down set stands for one press of the back key. Half a second of
        // frames then lets the UI react to it.
        Input.keysDown.Add(KeyCode.Escape);
        EngineLoop.Run(0.5f);
        Console.WriteLine("offer open " + GiftBox.Instance.gameObject.activeSelf + ", top box " + UIManager.Instance.curBoxType + ", backdrop alpha " + Backdrop());
        Console.WriteLine("-- summon " + cards[2].LVText.text + " (100 jewels)");
        Click(cards[2], "UpgradeOnClick");
        PrintCard(cards[2]);
        Console.WriteLine(Balances());

        Console.WriteLine("-- open " + cards[0].LVText.text + " and upgrade it");
        // The top box and selected model are printed afterward to show where this click led.
        Click(cards[0], "UpgradeOnClick");
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", selected model " + data.GetSelectedModel());
        Click(CharacterDetailBox.Instance, "UpgradeOnClick");
        Click(MoneyBox.Instance, "BackOnClick");
        PrintCard(cards[0]);
        Console.WriteLine(Balances());

        Console.WriteLine("-- pet box");
        // The extra 1.5 seconds of frames come before the actor camera's position is read.
        Click(cards[0], "PetBoxOnClick");
        PetBox pets = PetBox.Instance;
        EngineLoop.Run(1.5f);
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", actor camera at " + ActorCameraController.Instance.transform.localPosition);
        PrintPet(pets);
        Click(pets, "UpgradeOnClick");
        PrintPet(pets);
        // countTexts is indexed by the daily mission type's int value.
        Console.WriteLine(Balances() + ", daily pet upgrades: " + DailyMissionControllor.Instance.countTexts[(int)DailyMissionType.UpgradePet].text);
        Click(pets, "RightOnClick");
        PrintPet(pets);
        // A slide is a press at x 400 and a release at x 480, 80 to the right at the same height.
        Input.mousePosition = new Vector3(400, 300, 0);
        Click(pets, "SlideOnDown");
        Input.mousePosition = new Vector3(480, 300, 0);
        Click(pets, "SlideOnUp");
        Console.WriteLine("slid right:");
        PrintPet(pets);
        Click(MoneyBox.Instance, "BackOnClick");
        EngineLoop.Run(1);
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", actor camera at " + ActorCameraController.Instance.transform.localPosition);
        // States are joined with commas in the order the profile returns them.
        Console.WriteLine("model states: " + string.Join(",", data.GetModelState()) + "; pet states: " + string.Join(",", data.GetPetState())
            + "; selected model " + data.GetSelectedModel() + ", pet " + data.GetSelectedPet());
    }

    /// <summary>
    /// Sends the handler to the box's object, then runs half a second of frames.
    /// </summary>
    static void Click(Component box, string handler)
    {
        box.gameObject.SendMessage(handler);
        EngineLoop.Run(0.5f);
    }

    /// <summary>
    /// Alpha to one decimal, so 0.5 prints as "0.5".
    /// </summary>
    static string Backdrop()
    {
        return BlackBGControl.Instance.blackSprite.color.a.ToString("0.0");
    }

    static string Balances()
    {
        return "coins " + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin) + ", jewels " + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
    }

    /// <summary>
    /// HP is the number of active children under hpFront. The cost shows only while the upgrade
    /// button is active, the badge only while its text object is active.
    /// </summary>
    static void PrintCard(ModelInfo card)
    {
        int hp = 0;
        foreach (Transform step in card.hpFront) if (step.gameObject.activeSelf) hp++;
        string cost = card.UpgradeBtObj.activeSelf ? " " + card.upgradeCountText.text + " " + card.upgradeTypeSprite.spriteName : "";
        string badge = card.upgradeTipText.gameObject.activeSelf ? ", badge " + card.upgradeTipText.text : "";
        Console.WriteLine("card: " + card.LVText.text + ", coins " + card.ScoreAddText.text + ", HP " + hp + ", " + card.descText.text
            + " [" + card.upgradeText.text + cost + "]" + badge);
    }

    /// <summary>
    /// While the upgrade button is hidden, the pet prints "max" instead of a price.
    /// </summary>
    static void PrintPet(PetBox pets)
    {
        Console.WriteLine("pet: " + pets.titleText.text + ", " + pets.skill1Text.text + " [" + (pets.upgradeBtnGO.activeSelf ? pets.upgradeBtnText.text
            + " " + pets.upgradeCost.text + " " + pets.costTypeSprite.spriteName : "max") + "], selected pet " + PlayerData.Instance.GetSelectedPet());
    }
}
