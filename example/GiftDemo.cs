// The host's part: the menu's gift boxes, clicked as a user clicks. Billing answers unpaid, so buying grants nothing.
using System;
using System.Linq;
using UnityEngine;

public static class GiftDemo
{
    public static void Run()
    {
        Console.WriteLine("== Menu: gift boxes ==");
        Console.WriteLine("profile: " + Balances());

        Console.WriteLine("-- the new player gift");
        NewPlayerGiftBox gift = Show<NewPlayerGiftBox>(UIBoxType.NewPlayerGiftBox);
        Console.WriteLine("shown: " + gift.TitleText.text + ", " + string.Join(", ", gift.IconSpriteArr.Select((icon, i) => icon.spriteName + " " + gift.CountTextArr[i].text))
            + "; buttons: get" + (gift.goCloseBtn.activeSelf ? " + close" : "") + (gift.goCancelBtn.activeSelf ? " + cancel" : "") + " at " + gift.goGetBtn.transform.localPosition
            + "; top box " + UIManager.Instance.curBoxType);
        Click(gift, "GetOnClick");
        Console.WriteLine("bought, billing answered unpaid: " + Balances() + ", box open: " + gift.gameObject.activeSelf);
        Click(gift, "CloseOnClick");
        Console.WriteLine("closed: box open: " + gift.gameObject.activeSelf + ", top box " + UIManager.Instance.curBoxType);

        Console.WriteLine("-- the month card reward");
        Console.WriteLine("before: " + Balances());
        MonthCardGiftRewardBox reward = Show<MonthCardGiftRewardBox>(UIBoxType.MonthCardGiftRewardBox);
        Console.WriteLine("shown at " + reward.transform.localPosition);
        Click(reward, "GetBtnOnClick");
        Console.WriteLine("claimed: " + Balances() + ", box open: " + reward.gameObject.activeSelf + ", top box " + UIManager.Instance.curBoxType);
    }

    static T Show<T>(UIBoxType type) where T : Component
    {
        UIManager.Instance.Show(type);
        EngineLoop.Run(0.5f);
        return UIManager.Instance.transform.Find(type.ToString()).GetComponent<T>();
    }

    static void Click(Component box, string handler)
    {
        box.gameObject.SendMessage(handler);
        EngineLoop.Run(0.5f);
    }

    static string Balances()
    {
        PlayerData data = PlayerData.Instance;
        return "coins " + data.GetItemNum(PlayerData.ItemType.Coin) + ", jewels " + data.GetItemNum(PlayerData.ItemType.Jewel) + ", apples " + data.GetItemNum(PlayerData.ItemType.Apple);
    }
}
