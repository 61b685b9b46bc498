// The host's part: a walk through the menu, clicking as a user clicks (the handler's name sent to the box).
using System;
using UnityEngine;

public static class MenuDemo
{
    public static void Run()
    {
        Console.WriteLine("== Menu: characters and pets ==");
        PlayerData data = PlayerData.Instance;
        data.AddItemNum(PlayerData.ItemType.Coin, 4000);
        data.AddItemNum(PlayerData.ItemType.Jewel, 150);
        Console.WriteLine("profile: " + Balances());

        Click(MainInterfaceControl.Instance, "EnterModelBtOnClick");
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", actor camera at " + ActorCameraController.Instance.transform.localPosition);
        foreach (ModelInfo card in CharacterSelectBox.Instance.modelInfos) PrintCard(card);

        ModelInfo[] cards = CharacterSelectBox.Instance.modelInfos;
        Console.WriteLine("-- summon " + cards[1].LVText.text + " (5000 coins)");
        Click(cards[1], "UpgradeOnClick");
        Console.WriteLine("offer shown: " + GiftBox.Instance.titleText.text + " (top box " + UIManager.Instance.curBoxType + "); " + Balances());
        Click(GiftBox.Instance, "Back");
        Console.WriteLine("-- summon " + cards[2].LVText.text + " (100 jewels)");
        Click(cards[2], "UpgradeOnClick");
        PrintCard(cards[2]);
        Console.WriteLine(Balances());

        Console.WriteLine("-- open " + cards[0].LVText.text + " and upgrade it");
        Click(cards[0], "UpgradeOnClick");
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", selected model " + data.GetSelectedModel());
        Click(CharacterDetailBox.Instance, "UpgradeOnClick");
        Click(MoneyBox.Instance, "BackOnClick");
        PrintCard(cards[0]);
        Console.WriteLine(Balances());

        Console.WriteLine("-- pet box");
        Click(cards[0], "PetBoxOnClick");
        PetBox pets = PetBox.Instance;
        EngineLoop.Run(1.5f);
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", actor camera at " + ActorCameraController.Instance.transform.localPosition);
        PrintPet(pets);
        Click(pets, "UpgradeOnClick");
        PrintPet(pets);
        Console.WriteLine(Balances() + ", daily pet upgrades: " + DailyMissionControllor.Instance.countTexts[(int)DailyMissionType.UpgradePet].text);
        Click(pets, "RightOnClick");
        PrintPet(pets);
        Input.mousePosition = new Vector3(400, 300, 0);
        Click(pets, "SlideOnDown");
        Input.mousePosition = new Vector3(480, 300, 0);
        Click(pets, "SlideOnUp");
        Console.WriteLine("slid right:");
        PrintPet(pets);
        Click(MoneyBox.Instance, "BackOnClick");
        EngineLoop.Run(1);
        Console.WriteLine("top box: " + UIManager.Instance.curBoxType + ", actor camera at " + ActorCameraController.Instance.transform.localPosition);
        Console.WriteLine("model states: " + string.Join(",", data.GetModelState()) + "; pet states: " + string.Join(",", data.GetPetState())
            + "; selected model " + data.GetSelectedModel() + ", pet " + data.GetSelectedPet());
    }

    static void Click(Component box, string handler)
    {
        box.gameObject.SendMessage(handler);
        EngineLoop.Run(0.5f);
    }

    static string Balances()
    {
        return "coins " + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin) + ", jewels " + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
    }

    static void PrintCard(ModelInfo card)
    {
        int hp = 0;
        foreach (Transform step in card.hpFront) if (step.gameObject.activeSelf) hp++;
        string cost = card.UpgradeBtObj.activeSelf ? " " + card.upgradeCountText.text + " " + card.upgradeTypeSprite.spriteName : "";
        string badge = card.upgradeTipText.gameObject.activeSelf ? ", badge " + card.upgradeTipText.text : "";
        Console.WriteLine("card: " + card.LVText.text + ", coins " + card.ScoreAddText.text + ", HP " + hp + ", " + card.descText.text
            + " [" + card.upgradeText.text + cost + "]" + badge);
    }

    static void PrintPet(PetBox pets)
    {
        Console.WriteLine("pet: " + pets.titleText.text + ", " + pets.skill1Text.text + " [" + (pets.upgradeBtnGO.activeSelf ? pets.upgradeBtnText.text
            + " " + pets.upgradeCost.text + " " + pets.costTypeSprite.spriteName : "max") + "], selected pet " + PlayerData.Instance.GetSelectedPet());
    }
}
