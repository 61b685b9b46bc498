// The host's part: the menu's gift boxes, opened from their buttons as a user clicks. Billing answers unpaid, so buying grants nothing.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Opens the new player gift from its button, buys it and closes it. The profile balances and box
/// state are printed at each step.
/// </summary>
public static class GiftDemo
{
    public static void Run()
    {
        Console.WriteLine("== Menu: gift boxes ==");
        Console.WriteLine("profile: " + Balances());

        Console.WriteLine("-- the new player gift, from its button on the character cards (shown " + CharacterSelectBox.Instance.newPlayerGiftBtn.activeSelf + ")");
        Click(CharacterSelectBox.Instance, "NewPlayerGiftBtnOnClick");
        // Transform.Find also finds inactive children, so the lookup works whether or not the
        // click left the box shown.
        NewPlayerGiftBox gift = UIManager.Instance.transform.Find(UIBoxType.NewPlayerGiftBox.ToString()).GetComponent<NewPlayerGiftBox>();
        // Icons and count texts are paired by index, so CountTextArr needs at least as many
        // entries as IconSpriteArr.
        Console.WriteLine("shown: " + gift.TitleText.text + ", " + string.Join(", ", gift.IconSpriteArr.Select((icon, i) => icon.spriteName + " " + gift.CountTextArr[i].text))
            + "; buttons: get" + (gift.goCloseBtn.activeSelf ? " + close" : "") + (gift.goCancelBtn.activeSelf ? " + cancel" : "") + " at " + gift.goGetBtn.transform.localPosition
            + "; top box " + UIManager.Instance.curBoxType);
        // After an unpaid purchase, the balances and whether the box is still open are printed
        // next.
        Click(gift, "GetOnClick");
        Console.WriteLine("bought, billing answered unpaid: " + Balances() + ", box open: " + gift.gameObject.activeSelf);
        Click(gift, "CloseOnClick");
        Console.WriteLine("closed: box open: " + gift.gameObject.activeSelf + ", top box " + UIManager.Instance.curBoxType);
    }

    /// <summary>
    /// Sends the handler name to the box's object as a tap would. It then runs half a second of
    /// frames so the UI settles before anything is read.
    /// </summary>
    static void Click(Component box, string handler)
    {
        box.gameObject.SendMessage(handler);
        EngineLoop.Run(0.5f);
    }

    /// <summary>
    /// Reads coins, jewels and apples from the saved profile, not the current run.
    /// </summary>
    static string Balances()
    {
        PlayerData data = PlayerData.Instance;
        return "coins " + data.GetItemNum(PlayerData.ItemType.Coin) + ", jewels " + data.GetItemNum(PlayerData.ItemType.Jewel) + ", apples " + data.GetItemNum(PlayerData.ItemType.Apple);
    }
}
