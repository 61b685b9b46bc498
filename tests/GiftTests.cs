/*
 * Tests the paid gift boxes reached from the menu: the new-player gift, one-key full level for a
 * character and a pet, the pet gift and the month card reward. Each test resets the profile and
 * boots the menu through StartMenu, opens a box, and clicks through Click, which sets the billing
 * answer only for that click. Results are read from balances, model and pet state, private
 * PlayerData fields through Saved, and Console output captured by Log. Only the answer Success
 * grants anything; other answers leave the profile and the box as they were.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PayBuild;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GiftTests
{
    /// <summary>A new profile (prepared by setup), the menu booted and the character cards entered by the start-game guide.</summary>
    static void StartMenu(Action setup = null)
    {
        // The setup runs after the reset and before the boot, so its edits are in place when the
        // menu first reads the profile.
        Boot.NewProfile();
        if (setup != null) setup();
        Boot.StartFresh();
        EngineLoop.Run(2);
        Click(GameGuideBox.Instance, "MainInterfaceStartGameGuideBtnOnClick");
    }

    static T Show<T>(UIBoxType type) where T : Component
    {
        // Half a second lets the box finish showing; it is then found as the UIManager child named
        // after the box type.
        UIManager.Instance.Show(type);
        EngineLoop.Run(0.5f);
        return UIManager.Instance.transform.Find(type.ToString()).GetComponent<T>();
    }

    /// <summary>Clicks the handler with billing answering answer (null: unpaid).</summary>
    static void Click(Component box, string handler, string answer = null)
    {
        PayBuildPayManage.TestAnswer = answer;
        // The finally clears the answer even if the handler throws, so no later click is paid.
        try { box.gameObject.SendMessage(handler); }
        finally { PayBuildPayManage.TestAnswer = null; }
        EngineLoop.Run(0.5f);
    }

    /// <summary>
    /// Coin, jewel and apple counts in that order, compared against arrays such as { 5100, 50, 5 }.
    /// </summary>
    static int[] Balances { get { return new[] { PlayerData.ItemType.Coin, PlayerData.ItemType.Jewel, PlayerData.ItemType.Apple }.Select(PlayerData.Instance.GetItemNum).ToArray(); } }

    static object Saved(string field)
    {
        // Reads a private instance field by name; the value comes back boxed as object, so the
        // asserts compare it with Assert.Equal against true or a number.
        return typeof(PlayerData).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PlayerData.Instance);
    }

    /// <summary>What the program prints while act runs.</summary>
    static string Log(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // The finally restores the original writer even when act throws.
        try { act(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    static PetBox OpenPets(Action setup = null)
    {
        StartMenu(setup);
        CharacterSelectBox.Instance.modelInfos[0].SendMessage("PetBoxOnClick");
        EngineLoop.Run(1);
        return PetBox.Instance;
    }

    [Fact]
    public void NewPlayerGiftFillsRevealsAndPaysIntoTheProfile()
    {
        // Starting with 100 coins shows the gift adds to the balance: 100 + 5000 = 5100.
        StartMenu(() => PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 100));
        Assert.True(CharacterSelectBox.Instance.newPlayerGiftBtn.activeSelf);
        Assert.Contains("Event Gift_NewPlayerGift: state Show", Log(() => CharacterSelectBox.Instance.SendMessage("NewPlayerGiftBtnOnClick")));
        NewPlayerGiftBox box = UIManager.Instance.transform.Find("NewPlayerGiftBox").GetComponent<NewPlayerGiftBox>();
        Assert.False(box.TitleText.gameObject.activeSelf);
        // The title shows after 0.07 seconds while the buttons are still hidden; half a second
        // more reveals every gift item.
        EngineLoop.Run(0.07f);
        Assert.True(box.TitleText.gameObject.activeSelf);
        Assert.False(box.tranBtnContainer.gameObject.activeSelf);
        EngineLoop.Run(0.5f);
        Assert.All(box.tranGiftItemArr, item => Assert.True(item.gameObject.activeSelf));
        Assert.Equal("新手礼包", box.TitleText.text);
        Assert.Equal(new[] { "coin_icon", "jewel_icon", "apple_icon" }, box.IconSpriteArr.Select(s => s.spriteName));
        Assert.Equal(new[] { "X5000", "X50", "X5" }, box.CountTextArr.Select(t => t.text));
        Assert.True(box.goCloseBtn.activeSelf);
        Assert.False(box.goCancelBtn.activeSelf);
        // This layout has a close button and no cancel, with the get button centred at y -165.
        Assert.Equal(new Vector3(0, -165, 0), box.goGetBtn.transform.localPosition);

        Click(box, "GetOnClick", "Success");
        Assert.Equal(new[] { 5100, 50, 5 }, Balances);
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
        Assert.Equal(true, Saved("newPlayerGiftState"));
        Assert.False(CharacterSelectBox.Instance.newPlayerGiftBtn.activeSelf);
    }

    [Fact]
    public void TheNewPlayerGiftButtonIsHiddenOnceBought()
    {
        StartMenu(() => PlayerData.Instance.SetNewPlayerGiftState(true));
        Assert.False(CharacterSelectBox.Instance.newPlayerGiftBtn.activeSelf);
    }

    [Fact]
    public void NewPlayerGiftInTheBLayoutClosesByCloseCancelAndBack()
    {
        StartMenu();
        // PayVersionType GuangDian gives the layout with cancel beside get at x -70 and 70; the
        // finally sets it back to ChangWan.
        PlatformSetting.Instance.PayVersionType = PayVersionItemType.GuangDian;
        try
        {
            // Each of the three ways out closes the box and returns to character select.
            foreach (string handler in new[] { "CloseOnClick", "CancelOnClick", "Back" })
            {
                NewPlayerGiftBox box = Show<NewPlayerGiftBox>(UIBoxType.NewPlayerGiftBox);
                Assert.True(box.goCancelBtn.activeSelf);
                Assert.False(box.goCloseBtn.activeSelf);
                Assert.Equal(new Vector3(70, -155, 0), box.goGetBtn.transform.localPosition);
                Assert.Equal(new Vector3(-70, -155, 0), box.goCancelBtn.transform.localPosition);
                Click(box, handler);
                Assert.False(box.gameObject.activeSelf);
                Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
            }
        }
        finally { PlatformSetting.Instance.PayVersionType = PayVersionItemType.ChangWan; }
    }

    [Fact]
    public void OneKeyFullLevelRaisesTheSelectedCharacterToItsMaxLevel()
    {
        // The profile owns model 202, so the second card's upgrade opens its detail; buying takes
        // it to 205, which also becomes the selected model.
        StartMenu(() => PlayerData.Instance.UpdateModelState(202));
        Click(CharacterSelectBox.Instance.modelInfos[1], "UpgradeOnClick");
        Click(CharacterDetailBox.Instance, "OneKeyFullLevelOnClick");
        OneKeyFullLevelBox box = OneKeyFullLevelBox.Instance;
        Assert.Equal(new[] { "一键满级", "小灵" }, new[] { box.TitleText.text, box.NameText.text });
        Assert.Equal("player_icon_2", box.IconSprite.spriteName);

        Click(box, "BuyBtnOnClick", "Success");
        Assert.Equal(new[] { 101, 205, 300 }, PlayerData.Instance.GetModelState());
        Assert.Equal(205, PlayerData.Instance.GetSelectedModel());
        Assert.Equal(true, Saved("oneKeyToFullLevelGeted"));
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(UIBoxType.CharacterDetailBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void OneKeyFullPetSetsThePetToMaxAndCountsTheLevelsGained()
    {
        // Pet 102 raised to 104 gains two levels, the count added to the UpgradePet daily mission.
        PetBox pets = OpenPets(() => PlayerData.Instance.UpdatePetState(102));
        pets.SendMessage("OneKeyFullPetOnclick");
        EngineLoop.Run(0.5f);
        OneKeyToFullPetControllor box = OneKeyToFullPetControllor.Instance;
        Assert.Equal("宠物一键满级", box.textTitle.text);
        Assert.Equal("pet_icon_1", box.IconImage.spriteName);

        Click(box, "GetOnClick", "Success");
        Assert.Equal(new[] { 104 }, PlayerData.Instance.GetPetState());
        Assert.Equal(2, DailyMissionCheckManager.Instance.missionCount[DailyMissionType.UpgradePet]);
        Assert.Equal(true, Saved("oneKeyToFullPetGeted"));
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void PetGiftGivesEachMissingKindItsStarterPet()
    {
        PetBox pets = OpenPets();
        pets.SendMessage("ShowPetGiftBox");
        EngineLoop.Run(0.5f);
        Assert.Equal(UIBoxType.PetGiftBox, UIManager.Instance.curBoxType);
        PetGiftBoxControl box = PetGiftBoxControl.Instance;
        Assert.Equal("宠物礼包", box.TitleText.text);

        Click(box, "BuyBtnOnClick", "Success");
        // Each of the five kinds gets its x01 pet, 101 to 501, and the gift button hides.
        Assert.Equal(new[] { 101, 201, 301, 401, 501 }, PlayerData.Instance.GetPetState());
        Assert.False(pets.petGiftBtnGO.activeSelf);
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void PetGiftKeepsTheKindsAlreadyOwned()
    {
        OpenPets(() => { PlayerData.Instance.UpdatePetState(103); PlayerData.Instance.UpdatePetState(302); });
        Click(Show<PetGiftBoxControl>(UIBoxType.PetGiftBox), "BuyBtnOnClick", "Success");
        // Owned 103 and 302 stay, and only the missing kinds get their x01 pet; sorting makes the
        // check independent of list order.
        Assert.Equal(new[] { 103, 201, 302, 401, 501 }, PlayerData.Instance.GetPetState().OrderBy(id => id));
    }

    [Fact]
    public void AnyOtherPayAnswerGrantsNothingAndLeavesTheBoxOpen()
    {
        StartMenu(() => PlayerData.Instance.UpdateModelState(202));
        // InitData gives both one-key boxes a target without navigating to them.
        OneKeyFullLevelBox.Instance.InitData(202);
        OneKeyToFullPetControllor.Instance.InitData(101);
        var buys = new (UIBoxType, string)[] { (UIBoxType.NewPlayerGiftBox, "GetOnClick"), (UIBoxType.OneKeyFullLevelBox, "BuyBtnOnClick"),
            (UIBoxType.OneKeyFullPetLevelBox, "GetOnClick"), (UIBoxType.PetGiftBox, "BuyBtnOnClick") };
        // Three answers times four boxes make twelve clicks, each of which must leave its box
        // open.
        foreach (string answer in new[] { null, "Cancel", "success" })
            foreach ((UIBoxType type, string handler) in buys)
            {
                UIBoxBase box = Show<UIBoxBase>(type);
                Click(box, handler, answer);
                Assert.True(box.gameObject.activeSelf);
            }
        Assert.Equal(new[] { 0, 0, 0 }, Balances);
        Assert.Equal(new[] { 101, 202, 300 }, PlayerData.Instance.GetModelState());
        Assert.Equal(new[] { 101 }, PlayerData.Instance.GetPetState());
        Assert.All(new[] { "newPlayerGiftState", "oneKeyToFullLevelGeted", "oneKeyToFullPetGeted" }, f => Assert.Equal(false, Saved(f)));
    }

    [Fact]
    public void MonthCardRewardTweensInAndEachButtonClaimsIt()
    {
        StartMenu();
        MonthCardGiftRewardBox box = MonthCardGiftRewardBox.Instance;
        string log;
        try
        {
            log = Log(() =>
            {
                // Three passes with high quality, then low, then high; the finally restores high
                // for later tests.
                foreach ((string handler, bool high) in new[] { ("GetBtnOnClick", true), ("CloseBtOnClick", false), ("Back", true) })
                {
                    QualitySetting.IsHighQuality = high;
                    UIManager.Instance.Show(UIBoxType.MonthCardGiftRewardBox);
                    float lowest = box.transform.localPosition.y;
                    // Thirty steps cover the tween in from 1000; the lowest y seen measures its
                    // overshoot below 0.
                    for (int i = 0; i < 30; i++) { EngineLoop.Step(); lowest = Math.Min(lowest, box.transform.localPosition.y); }
                    // From 1000 down to 0: OutElastic overshoots by over a third, OutBack by a tenth.
                    Assert.InRange(lowest, high ? -400 : -110, high ? -300 : -90);
                    Assert.Equal(GlobalConst.ShowPos, box.transform.localPosition);
                    Click(box, handler);
                    Assert.False(box.gameObject.activeSelf);
                    Assert.Equal(GlobalConst.TopHidePos, box.transform.localPosition);
                }
            });
        }
        finally { QualitySetting.IsHighQuality = true; }
        Assert.Equal(new[] { 6000, 60, 0 }, Balances);
        Assert.Equal(true, Saved("monthCardGiftRewardsState"));
        Assert.Equal(DateTime.Now.Month, Saved("buyMonthCardDate"));
        // Split yields one more piece than there are matches, so subtracting 1 counts the event
        // lines: one per claim.
        Assert.Equal(3, log.Split("Event Reward_MonthCard: State 确认次数 Level 1").Length - 1);
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void MonthCardOnTheLevelInfoBoxLeadsToTheNextOffer()
    {
        StartMenu();
        try
        {
            // Each case sets IsCTypeBagEnabled and whether the level info box lies under the
            // reward; the log must name exactly the offers contained in next.
            foreach ((bool onLevelInfo, bool cType, string next) in new[] {
                (false, true, null),
                (true, true, "Event Gift_Discount: state Auto"),
                (true, false, "Event Guide: UIGuide LevelInfoGuide max_level1") })
            {
                AutoGiftChecker.IsCTypeBagEnabled = cType;
                if (onLevelInfo) UIManager.Instance.Show(UIBoxType.LevelInfoBox);
                MonthCardGiftRewardBox box = Show<MonthCardGiftRewardBox>(UIBoxType.MonthCardGiftRewardBox);
                // Carriage returns are stripped so the checks match however line ends are written.
                string log = Log(() => Click(box, "GetBtnOnClick")).Replace("\r", "");
                string[] offers = { "Gift_Discount", "LevelInfoGuide" };
                // With next null neither offer may appear: a claim over the character cards leads
                // nowhere, while over the level info box it leads to the discount gift, or to the
                // level info guide with the flag off.
                Assert.Equal(offers.Where(o => next != null && next.Contains(o)), offers.Where(log.Contains));
                if (next != null) Assert.Contains(next, log);
            }
        }
        finally { AutoGiftChecker.IsCTypeBagEnabled = false; }
    }
}
