/*
 * Checks the guide overlay, GameGuideBox, in the menu and in the game. The tests drive it by
 * sending its click-handler names as messages and advance time with EngineLoop.Run. Each test
 * builds a fresh profile through StartMenu or Boot.StartLevel, so tests share only the engine
 * singletons. The assertions read the overlay's child GameObjects and PlayerData's per-guide
 * flags, where true means a guide is still due. Waits such as 2.1 or 4.1 seconds stop just past
 * the end of a dialog or animation, so the next guide can be checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Putting the class in the "Engine" collection makes xUnit run it one test at a time alongside the
/// other engine tests, which the static singletons below need.
/// </summary>
[Collection("Engine")]
public class GuideTests
{
    /// <summary>
    /// Read on every access rather than stored, so each test reaches whichever instance its own
    /// boot created.
    /// </summary>
    static GameGuideBox Guide { get { return GameGuideBox.Instance; } }
    static int Coins { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin); } }

    /// <summary>A new profile at this challenge level with these coins, the menu booted, and (enter) the character select box opened.</summary>
    static void StartMenu(int level = 1, int coins = 0, bool enter = true)
    {
        // The level and coins are written between NewProfile and StartFresh, so the menu that
        // boots already sees them.
        Boot.NewProfile();
        // The private field is set by reflection. EachLevelStartsItsMenuGuide depends on the
        // booted menu reading this value.
        typeof(PlayerData).GetField("currentChallengeLevel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PlayerData.Instance, level);
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, coins);
        Boot.StartFresh();
        // Two seconds of engine time let the menu finish starting before any click.
        EngineLoop.Run(2);
        // On level 1 the start-game guide points at the start button.
        if (enter && level == 1) Click("MainInterfaceStartGameGuideBtnOnClick");
        else if (enter) MainInterfaceControl.Instance.SendMessage("EnterModelBtOnClick");
    }

    /// <summary>
    /// Unlike the Click helpers in the other test classes, this one advances no time, so callers
    /// run the loop themselves.
    /// </summary>
    static void Click(string handler)
    {
        // SendMessage calls the handler on the overlay's GameObject, the way its buttons do.
        Guide.gameObject.SendMessage(handler);
    }

    [Fact]
    public void InitFillsTheDetailGuidesPriceLabels()
    {
        StartMenu(enter: false);
        // Each detail guide button is paired with its expected coin price. The menu is not entered
        // here, so the labels must already be filled when the overlay starts.
        foreach (var (button, price) in new[] { (Guide.goCharaterDetailGuideBtn, "1000"), (Guide.PetDetailUpgradeGuideBtn, "2000") })
        {
            Assert.Equal("coin_icon", button.transform.Find("UpgradeType").GetComponent<tk2dSprite>().spriteName);
            Assert.Equal(price, button.transform.Find("UpgradeCount").GetComponent<EasyFontTextMesh>().text);
        }
    }

    [Fact]
    public void ShowTurnsOnTheMaskWithTheLoopingHandUntilHideInvokeHidesIt()
    {
        StartMenu();
        Guide.Show(UIGuideType.LevelInfoGuide);
        // The hand loops around the button. It starts at offset (50,-10), reaches (70,-30) after
        // 0.5 s and is back at the start after 1 s, so one loop takes one second.
        Transform button = Guide.goLevelInfoGuideBtn.transform, hand = Guide.HandGO.transform;
        Assert.True(Guide.gameObject.activeSelf && Guide.LevelInfoGuideGO.activeSelf && Guide.HandGO.activeSelf);
        Assert.Equal(UIBoxType.GameGuideBox, UIManager.Instance.curBoxType);
        Assert.Equal(button.localPosition + new Vector3(50, -10, 0), hand.localPosition);
        EngineLoop.Run(0.5f);
        Assert.Equal(button.localPosition + new Vector3(70, -30, 0), hand.localPosition);
        EngineLoop.Run(0.1f);
        // At 0.6 s the button is mid-pulse, scaled past 1.1.
        Assert.True(button.localScale.x > 1.1f);
        EngineLoop.Run(0.4f);
        // The distance is compared to 2 decimal places, because the hand only returns near its
        // starting offset.
        Assert.Equal(0, Vector3.Distance(button.localPosition + new Vector3(50, -10, 0), hand.localPosition), 2);

        // HideInvoke waits its delay, 1 s here, before hiding. At 0.9 s the guide is still up and
        // at 1.1 s it is gone.
        Guide.StartCoroutine(Guide.HideInvoke(1, UIGuideType.LevelInfoGuide));
        EngineLoop.Run(0.9f);
        Assert.True(Guide.LevelInfoGuideGO.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.False(Guide.gameObject.activeSelf || Guide.LevelInfoGuideGO.activeSelf || Guide.BubbleTran.gameObject.activeSelf);
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
        // Hiding gives the Android back key back to the scene.
        Assert.True(PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent);
        // After the hide the hand stops looping, so its position stays fixed over the next 0.3 s.
        Vector3 stopped = hand.localPosition;
        EngineLoop.Run(0.3f);
        Assert.Equal(stopped, hand.localPosition);
    }

    [Fact]
    public void InTheGameTheGuideShowsThePromptAndSlidesTheJumpButtonInWithTheHand()
    {
        Boot.StartLevel();
        // Pausing keeps the run from moving while the guide is checked.
        GameData.Instance.IsPause = true;
        Guide.Show(UIGuideType.NewPlayerGuide, GameGuideType.Roll);
        // In the game scene the guide registers with GameUIManager rather than UIManager.
        Assert.Equal(UIBoxType.GameGuideBox, GameUIManager.Instance.curBoxType);
        GameObject[] prompts = Guide.NewPlayerGuideGO.GetComponent<NewPlayerGuide>().guideArr;
        // Only entries 1 to 4 of guideArr are compared. For GameGuideType.Roll just guideArr[2] is
        // active.
        Assert.Equal(new[] { false, true, false, false }, new[] { prompts[1], prompts[2], prompts[3], prompts[4] }.Select(p => p.activeSelf));

        // ShowAnim slides the jump button in from the origin to (330,-200) in about one second.
        // The collider, hand and bubble stay off until the button arrives.
        Guide.ShowAnim(UIGuideType.GamePlayerUIRightGuide);
        Transform button = Guide.goGamePlayerUIJumpGuideBtn.transform;
        Assert.Equal(Vector3.zero, button.localPosition);
        Assert.False(button.GetComponent<BoxCollider>().enabled || Guide.HandGO.activeSelf || Guide.BubbleTran.gameObject.activeSelf);
        EngineLoop.Run(1.05f);
        Assert.Equal(new Vector3(330, -200, 0), button.localPosition);
        Assert.True(button.GetComponent<BoxCollider>().enabled && Guide.HandGO.activeSelf && Guide.GamePlayerUIJumpGuideGO.activeSelf);
        // The hand is mirrored on x. Its x lands between 260 and 280, which is 330 minus the loop
        // offsets of 70 and 50.
        Assert.Equal(new Vector3(-1, 1, 1), Guide.HandGO.transform.localScale);
        Assert.InRange(Guide.HandGO.transform.localPosition.x, 260, 280);
    }

    [Fact]
    public void BubbleTipShowsTheRowsTextPlacePortraitAndVoice()
    {
        StartMenu();
        Guide.Show(UIGuideType.NewPlayerGuide, GameGuideType.Jump);
        // Tip 7 places the bubble at (0,120) and grows it from zero scale. By 0.35 s it reaches
        // (-1,1,1).
        Guide.ShowBubbleTipByID(7);
        Assert.Equal("蜈蚣精来了，向下滑动躲开它！", Guide.TipText.text);
        Assert.Equal(new Vector3(0, 120, 0), Guide.BubbleTran.localPosition);
        Assert.Equal(Vector3.zero, Guide.BubbleTran.localScale);
        EngineLoop.Run(0.35f);
        Assert.Equal(new Vector3(-1, 1, 1), Guide.BubbleTran.localScale);
        // The text carries its own -1 x scale, which cancels the bubble's mirroring.
        Assert.Equal(new Vector3(-1, 1, 1), Guide.TipText.transform.localScale);
        tk2dSprite portrait = Guide.BubbleTran.GetComponentInChildren<tk2dSprite>();
        Assert.Equal("guide_role_3", portrait.spriteName);
        // Tip 7 also plays its voice clip.
        Assert.Contains("WuGongJing", AudioManger.Instance.playingSounds);

        // The sound count is taken here so the next check can show that tip 6 adds no sound while
        // keeping the same portrait.
        int sounds = AudioManger.Instance.playingSounds.Count;
        Guide.ShowBubbleTipByID(6);
        Assert.Equal("向上滑动，跳过障碍！", Guide.TipText.text);
        Assert.Equal("guide_role_3", portrait.spriteName);
        Assert.Equal(sounds, AudioManger.Instance.playingSounds.Count);
    }

    /// <summary>The menu guide that each level's profile finds due: on the main interface on level 1, on the cards after it.</summary>
    [Theory]
    [InlineData(1, false, "MainInterfaceStartGameGuideGO")]
    [InlineData(2, true, "MainInterfaceUpgradeGuideGO")]
    [InlineData(3, true, "MainInterfacePetUpgradeGuideGO")]
    [InlineData(4, true, "LeftRoleGuideGO")]
    [InlineData(5, true, "")]
    public void EachLevelStartsItsMenuGuide(int level, bool enter, string mask)
    {
        // On level 1 the guide sits on the main interface, so the menu is not entered. The later
        // levels' guides appear on the cards.
        StartMenu(level, enter: enter);
        // The names of the active children ending in GuideGO are joined with spaces. Level 5
        // expects the empty string, meaning no guide is shown.
        Assert.Equal(mask, string.Join(" ", Guide.transform.Cast<Transform>().Where(t => t.name.EndsWith("GuideGO") && t.gameObject.activeSelf).Select(t => t.name)));
        // The overlay root is active exactly when some guide is shown.
        Assert.Equal(mask != "", Guide.gameObject.activeSelf);
    }

    [Fact]
    public void UpgradeChainOnLevelTwoRunsThroughTheDialogsToTheModelBoxGuide()
    {
        StartMenu(2);
        // The upgrade guide opens the character detail box with a dialog on top.
        Click("MainInterfaceUpgradeGuideBtnOnClick");
        Assert.True(CharacterDetailBox.Instance.gameObject.activeSelf && DialogBox.Instance.gameObject.activeSelf);
        Assert.Equal("升级以后，角色会更强壮。", DialogBox.Instance.dialogText.text);
        // The detail guide appears only after 4.1 s, once the dialog has finished.
        EngineLoop.Run(4.1f);
        Assert.True(Guide.CharaterDetailGuideGO.activeSelf);

        // The profile starts with 0 coins, yet the first character goes from 101 to 102 and the
        // balance ends at 0. The guide adds the missing 1000 and the upgrade spends it.
        Click("CharaterDetailGuideBtnOnClick");
        Assert.Equal(0, Coins);
        Assert.Equal(new[] { 102, 200, 300 }, PlayerData.Instance.GetModelState());
        // The tap retires the detail guide's flag.
        Assert.False(PlayerData.Instance.GetUIGuideState(UIGuideType.CharaterDetailGuide));
        EngineLoop.Run(2.1f);
        Assert.True(Guide.BackGuideGO.activeSelf);

        Click("BackGuideBtnOnClick");
        // Going back refreshes the first card to level 2 before the model box guide appears.
        Assert.Equal("小勇 等级2", CharacterSelectBox.Instance.modelInfos[0].LVText.text);
        Assert.True(Guide.ModelBoxGuideGO.activeSelf);
        Assert.Equal(UIBoxType.GameGuideBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void LeftRoleGuideOnLevelFourPlaysTheBeginDialogThenTheModelBoxGuideOpensTheLevelInfoWithItsGuide()
    {
        StartMenu(4);
        Click("LeftRoleGuideBtnOnClick");
        // Each dialog line lasts about two seconds. That is why the second line is checked at 2.1
        // s and the model box guide only after two more seconds.
        Assert.Equal("看，左边还有一位伙伴！", DialogBox.Instance.dialogText.text);
        EngineLoop.Run(2.1f);
        Assert.Equal("选好角色，我们出发去寻宝吧！", DialogBox.Instance.dialogText.text);
        Assert.False(Guide.ModelBoxGuideGO.activeSelf);
        EngineLoop.Run(2);
        Assert.True(Guide.ModelBoxGuideGO.activeSelf);
        // While the guide is shown the actor camera is raised to depth 5.
        // PetChainOnLevelThreeUpgradesThePetAndEndsBackOnTheCards sees it return to 2.
        Assert.Equal(5, ActorCameraController.Instance.GetComponent<Camera>().depth);

        Click("ModelBoxGuideBtnOnClick");
        Assert.False(CharacterSelectBox.Instance.gameObject.activeSelf);
        Assert.True(LevelInfoBoxControl.Instance.gameObject.activeSelf);
        Assert.True(Guide.LevelInfoGuideGO.activeSelf);

        // Its tap retires both guides and starts the level.
        Click("LevelInfoGuideBtnOnClick");
        Assert.False(PlayerData.Instance.GetUIGuideState(UIGuideType.LevelInfoGuide) || PlayerData.Instance.GetUIGuideState(UIGuideType.LeftRoleGuide));
        EngineLoop.Run(2);
        Assert.True(GameData.Instance.isStartRun);
    }

    [Fact]
    public void PetChainOnLevelThreeUpgradesThePetAndEndsBackOnTheCards()
    {
        StartMenu(3);
        Click("MainInterfacePetUpgradeGuideOnClick");
        Assert.True(PetBox.Instance.gameObject.activeSelf && Guide.PetDetailUpgradeGuideGO.activeSelf);

        Click("PetDetailUpgradeGuideOnClick");
        // Upgrading the first pet moves it from 101 to 102. As with the character guide, the
        // balance ends at 0.
        Assert.Equal(new[] { 102 }, PlayerData.Instance.GetPetState());
        Assert.Equal(0, Coins);
        Assert.False(PlayerData.Instance.GetUIGuideState(UIGuideType.PetDetailUpgradeGuide));
        EngineLoop.Run(2.1f);
        Assert.True(Guide.BackGuideGO.activeSelf);

        Click("BackGuideBtnOnClick");
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
        Assert.Equal(2, ActorCameraController.Instance.GetComponent<Camera>().depth);
        Assert.False(Guide.gameObject.activeSelf || Guide.ModelBoxGuideGO.activeSelf);
    }

    [Fact]
    public void RebornGuideBringsHPAndTheRunBack()
    {
        Boot.StartLevel();
        // Subtracting the maximum HP brings HP to zero. Within 0.5 s the run stops and the reborn
        // guide is offered.
        GameData.Instance.AddPlayerHP(-GameData.Instance.MaxPlayerHP);
        EngineLoop.Run(0.5f);
        Assert.False(GameData.Instance.isStartRun);
        Click("GameRebornGuideBtnOnClick");

        // The reborn tap restores full HP and resumes the run. The growing z over the next 0.5 s
        // confirms the run is moving.
        Assert.Equal(GameData.Instance.MaxPlayerHP, GameData.Instance.CurPlayerHP);
        Assert.True(GameData.Instance.isStartRun);
        Assert.False(RebornBox.Instance.gameObject.activeSelf || Guide.gameObject.activeSelf);
        Assert.False(PlayerData.Instance.GetUIGuideState(UIGuideType.GameRebornGuide));
        float z = PlayerController.Instance.transform.position.z;
        EngineLoop.Run(0.5f);
        Assert.True(PlayerController.Instance.transform.position.z > z);
    }

    [Fact]
    public void MiddleDialogsAreCountedAndEachCallsItsHandlerOnceAtItsEnd()
    {
        Boot.StartLevel();
        GameData.Instance.IsPause = true;
        DialogBox dialog = DialogBox.Instance;
        // A started level allows two middle dialogs, and each ShowMiddlDialog call uses one.
        Assert.Equal(2, dialog.GameMiddleDialogCount);
        List<float> ends = new List<float>();
        GameUIManager.Instance.Show(UIBoxType.DialogBox);
        dialog.ShowMiddlDialog(t => ends.Add(t));
        Assert.Equal(1, dialog.GameMiddleDialogCount);
        // The first middle dialog has two lines of about two seconds each.
        Assert.Equal(new[] { "guide_role_2", "前面有只蝴蝶，跟着它能拿到金币！" }, new[] { dialog.roleSprite.spriteName, dialog.dialogText.text });
        EngineLoop.Run(2.1f);
        Assert.Equal("好，我们追上去！", dialog.dialogText.text);
        Assert.Empty(ends);
        // The box closes at about 4.1 s, but the callback has not fired yet.
        EngineLoop.Run(2);
        Assert.False(dialog.gameObject.activeSelf);
        EngineLoop.Run(3);
        // The callback fires only after a further wait, exactly once, and receives 4.
        Assert.Equal(new[] { 4f }, ends);

        dialog.ShowMiddlDialog(t => ends.Add(t));
        Assert.Equal(0, dialog.GameMiddleDialogCount);
        Assert.Equal("哈哈，想过去？先打败我！", dialog.dialogText.text);
    }

    [Fact]
    public void DetailGuideTopsUpOnlyWhatIsMissing()
    {
        // Starting with 1500 coins against a 1000 price, the guide adds nothing and the upgrade
        // leaves 500. This contrasts with the 0-coin chain, where the guide adds the missing 1000.
        StartMenu(1, 1500);
        // Card 0's upgrade opens the detail box, which the detail guide needs before it is shown.
        CharacterSelectBox.Instance.modelInfos[0].UpgradeOnClick();
        Guide.Show(UIGuideType.CharaterDetailGuide);
        Click("CharaterDetailGuideBtnOnClick");
        Assert.Equal(500, Coins);
        Assert.Equal(102, PlayerData.Instance.GetSelectedModel());
    }

    /// <summary>Level 5 retires the close guide; below level 4 the level-info guide stays due.</summary>
    [Theory]
    [InlineData(1, true)]
    [InlineData(5, false)]
    public void LevelFiveRetiresTheCloseGuide(int level, bool closeDue)
    {
        StartMenu(level, enter: false);
        Guide.Show(UIGuideType.LevelInfoGuide);
        // The level-info tap starts the run after two seconds. The ending-score guides are then
        // shown and tapped in turn.
        Click("LevelInfoGuideBtnOnClick");
        EngineLoop.Run(2);
        Assert.True(GameData.Instance.isStartRun);

        Guide.Show(UIGuideType.GameEndingScoreNextGuide);
        Click("GameEndingScoreNextGuideBtnOnClick");
        Guide.Show(UIGuideType.GameEndingScoreCloseGuide);
        Click("GameEndingScoreCloseGuideBtnOnClick");
        PlayerData data = PlayerData.Instance;
        // At both levels the level-info and left-role flags stay set and the next-score flag
        // clears. The close flag clears only on level 5.
        Assert.Equal(new[] { true, true, false, closeDue },
            new[] { data.GetUIGuideState(UIGuideType.LevelInfoGuide), data.GetUIGuideState(UIGuideType.LeftRoleGuide),
                data.GetUIGuideState(UIGuideType.GameEndingScoreNextGuide), data.GetUIGuideState(UIGuideType.GameEndingScoreCloseGuide) });
    }

    [Fact]
    public void HidingAnotherTypeLeavesTheMaskOn()
    {
        StartMenu();
        Guide.Show(UIGuideType.BackGuide);
        // Hiding a different type turns off the overlay root but leaves the BackGuide child
        // active. Showing BackGuide again would bring it back at once.
        Guide.Hide(UIGuideType.ModelBoxGuide);
        Assert.False(Guide.gameObject.activeSelf);
        Assert.True(Guide.BackGuideGO.activeSelf);
    }
}
