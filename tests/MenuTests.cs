/*
 * Checks the character select cards, pet box, actor camera, backdrop dimmer, coin gift offer and
 * Android back key. StartMenu seeds coins, jewels and the first character's state before booting.
 * Click sends to the box's GameObject and advances 0.5 s, and PressBack queues Escape for a single
 * frame. In the states these tests use, the first digit follows the character and the last its
 * level. A last digit of 0 marks a character not yet summoned, for example 200, or a pet at 300.
 */
using PayBuild;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MenuTests
{
    /// <summary>A new profile with these balances and first character state, the menu booted, and (enter) the character select box opened.</summary>
    static void StartMenu(int coins, int jewels, int model = 101, bool enter = true)
    {
        Boot.NewProfile();
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, coins);
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, jewels);
        // The first character's state is set to the given value, for example 104 or 105, before
        // boot builds the cards.
        PlayerData.Instance.UpdateModelState(model);
        Boot.StartFresh();
        EngineLoop.Run(2);
        // On level 1 the start-game guide points at the start button.
        if (enter) Click(GameGuideBox.Instance, "MainInterfaceStartGameGuideBtnOnClick");
    }

    static void Click(Component box, string handler)
    {
        box.gameObject.SendMessage(handler);
        EngineLoop.Run(0.5f);
    }

    static void PressBack()
    {
        // The key is queued for exactly one Step, so the handler sees a single press.
        Input.keysDown.Add(KeyCode.Escape);
        EngineLoop.Step();
    }

    static ModelInfo Card(int i) { return CharacterSelectBox.Instance.modelInfos[i]; }
    static int Coins { get { return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin); } }

    static PetBox OpenPets(int coins)
    {
        StartMenu(coins, 0);
        Click(Card(0), "PetBoxOnClick");
        // The extra second lets the camera tween to the pet view finish.
        EngineLoop.Run(1);
        return PetBox.Instance;
    }

    [Fact]
    public void CardSummonsThenOpensTheDetailBoxThatUpgrades()
    {
        StartMenu(8000, 0);
        // Card 0's level text is "小勇 等级1" and its upgrade tip text is "3".
        Assert.Equal(new[] { "小勇 等级1", "3" }, new[] { Card(0).LVText.text, Card(0).upgradeTipText.text });
        Assert.Equal(new[] { "小灵", "+5%", "召 唤", "5000", "coin_icon" },
            new[] { Card(1).LVText.text, Card(1).ScoreAddText.text, Card(1).upgradeText.text, Card(1).upgradeCountText.text, Card(1).upgradeTypeSprite.spriteName });

        // The summon costs 5000, taking 8000 down to 3000, and the second character goes from 200
        // to 201.
        Click(Card(1), "UpgradeOnClick");
        Assert.Equal(3000, Coins);
        Assert.Equal(new[] { 101, 201, 300 }, PlayerData.Instance.GetModelState());
        Assert.Equal("小灵 等级1", Card(1).LVText.text);
        Assert.Equal("升 级", Card(1).upgradeText.text);
        Assert.False(CharacterSelectBox.Instance.aoteJiazhuBtn.activeSelf);

        // Clicking an owned card opens the detail box instead of summoning. Its upgrade then costs
        // 2000, leaving 1000, and selects 202.
        Click(Card(1), "UpgradeOnClick");
        Assert.False(CharacterSelectBox.Instance.gameObject.activeSelf);
        Assert.Equal(UIBoxType.CharacterDetailBox, UIManager.Instance.curBoxType);
        Click(CharacterDetailBox.Instance, "UpgradeOnClick");
        Assert.Equal(202, PlayerData.Instance.GetSelectedModel());
        Assert.Equal(1000, Coins);
        // The full-level action takes the second character straight to 205.
        Click(CharacterDetailBox.Instance, "UpgradeToFullLevel");
        Assert.Equal(new[] { 101, 205, 300 }, PlayerData.Instance.GetModelState());
    }

    [Fact]
    public void PetBoxUpgradesBrowsesAndOpensTheFullLevelOffer()
    {
        PetBox pets = OpenPets(2500);
        Assert.Equal(5, pets.modelListContainer.childCount);
        Assert.Equal("灵狐  等级1", pets.titleText.text);
        // The pet upgrade costs 2000, leaving 500 of 2500. It also counts toward the pet daily
        // mission.
        Click(pets, "UpgradeOnClick");
        Assert.Equal(500, Coins);
        Assert.Equal(new[] { 102 }, PlayerData.Instance.GetPetState());
        Assert.Equal("金币双倍概率提高10%", pets.skill1Text.text);
        Assert.Equal("1", DailyMissionControllor.Instance.countTexts[(int)DailyMissionType.UpgradePet].text);
        Assert.Contains("LevelUp", AudioManger.Instance.playingSounds);

        Click(pets, "RightOnClick");
        // Right moves to a pet not yet owned. Browsing does not change the selected pet.
        Assert.Equal(new[] { "玉兔", "召 唤", "5000" }, new[] { pets.titleText.text, pets.upgradeBtnText.text, pets.upgradeCost.text });
        Assert.Equal(102, PlayerData.Instance.GetSelectedPet());
        // The drag moves the pointer 40 pixels to the right, from x 100 to 140. That takes the box
        // back to the first pet.
        Input.mousePosition = new Vector3(100, 0, 0);
        Click(pets, "SlideOnDown");
        Input.mousePosition = new Vector3(140, 0, 0);
        Click(pets, "SlideOnUp");
        Assert.Equal("灵狐  等级2", pets.titleText.text);

        Click(pets, "OneKeyFullPetOnclick");
        Assert.Equal(UIBoxType.OneKeyFullPetLevelBox, UIManager.Instance.curBoxType);
        Assert.Equal("灵狐", OneKeyToFullPetControllor.Instance.NameText.text);
        Assert.Contains("FoxShow", AudioManger.Instance.playingSounds);
        // Back from the full-level offer stops the sound the offer started.
        Click(pets, "Back");
        Assert.DoesNotContain("FoxShow", AudioManger.Instance.playingSounds);
    }

    [Fact]
    public void ActorCameraTweensToThePetView()
    {
        StartMenu(0, 0);
        ActorCameraController actor = ActorCameraController.Instance;
        Click(Card(0), "PetBoxOnClick");
        // The tween starts from the model view, so right after the click the camera is not yet at
        // the pet position.
        Assert.NotEqual(actor.showPetPos, actor.transform.localPosition);
        EngineLoop.Run(1);
        Assert.Equal(actor.showPetPos, actor.transform.localPosition);
        Assert.Equal(actor.showPetField, actor.GetComponent<Camera>().fieldOfView);
        Assert.Equal(actor.showPetBGCPos, actor.transform.GetChild(0).localPosition);

        actor.SetCameraDepth(5);
        actor.ShowSceneBackgound(false);
        Assert.Equal(5, actor.GetComponent<Camera>().depth);
        Assert.False(actor.sceneBackgroundGO.activeSelf);
    }

    [Fact]
    public void BackdropTakesTheDialogTierAndItsColour()
    {
        StartMenu(0, 0, enter: false);
        BlackBGControl.Instance.Show(UIBoxType.SettingBox);
        EngineLoop.Run(0.5f);
        tk2dSprite sprite = BlackBGControl.Instance.blackSprite;
        // A dialog-tier box, SettingBox here, puts the backdrop on layer 12 at sorting order 20
        // with alpha 0.8.
        Assert.Equal(12, sprite.gameObject.layer);
        Assert.Equal(20, sprite.GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(0.8f, sprite.color.a, 3);
        // SetLayer overrides the layer that Show picked.
        BlackBGControl.Instance.SetLayer(3);
        Assert.Equal(3, sprite.gameObject.layer);
    }

    [Fact]
    public void SummoningWithTooFewCoinsTakesNothingAndOffersCoins()
    {
        StartMenu(1000, 0);
        // 1000 coins is short of the 5000 summon, so nothing is spent and the coin gift is
        // offered.
        Click(Card(1), "UpgradeOnClick");
        Assert.Equal(1000, Coins);
        Assert.Equal(new[] { 101, 200, 300 }, PlayerData.Instance.GetModelState());
        Assert.Equal(UIBoxType.GiftBox, UIManager.Instance.curBoxType);
        Assert.Equal("金币礼包", GiftBox.Instance.titleText.text);
        // With no payment answer the purchase grants nothing and the offer stays open.
        Click(GiftBox.Instance, "BuyBtnOnClick");
        Assert.Equal(1000, Coins);
        Assert.True(GiftBox.Instance.gameObject.activeSelf);
        Assert.Equal("召 唤", Card(1).upgradeText.text);
    }

    [Fact]
    public void PaidCoinOfferGrantsItsRowAndRetriesTheSummonOnce()
    {
        StartMenu(1000, 0);
        Click(Card(1), "UpgradeOnClick");
        // The answer is reset in finally, so a failing assertion cannot leave later tests paying
        // successfully.
        PayBuildPayManage.TestAnswer = "Success";
        try { Click(GiftBox.Instance, "BuyBtnOnClick"); }
        finally { PayBuildPayManage.TestAnswer = null; }
        // The offer grants 10000 and the summon is retried once: 1000 + 10000 - 5000 = 6000.
        Assert.Equal(1000 + 10000 - 5000, Coins);
        Assert.Equal(201, PlayerData.Instance.GetModelState()[1]);
        Assert.False(GiftBox.Instance.gameObject.activeSelf);
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void ClosingTheOfferUndimsTheCards()
    {
        StartMenu(0, 0);
        Click(Card(1), "UpgradeOnClick");
        tk2dSprite sprite = BlackBGControl.Instance.blackSprite;
        Assert.Equal(0.8f, sprite.color.a, 3);
        Click(GiftBox.Instance, "Back");
        // With no dialog left, the backdrop drops to sorting order 0 and alpha 0.
        Assert.Equal(0, sprite.GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(0f, sprite.color.a, 3);
    }

    [Fact]
    public void ClosingTheUpperOfTwoDialogsPutsTheBackdropAtTheLowersTier()
    {
        StartMenu(0, 0);
        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        // The gift box is opened above the level info box, so two dialogs are stacked.
        GiftBox.Instance.Show(PayType.CoinGift, null);
        Click(GiftBox.Instance, "Back");
        tk2dSprite sprite = BlackBGControl.Instance.blackSprite;
        // The backdrop returns to the level info box's tier, not to the full-screen setting.
        Assert.Equal(new[] { 12, 20 }, new[] { sprite.gameObject.layer, sprite.GetComponent<MeshRenderer>().sortingOrder });
        Assert.Equal(0.8f, sprite.color.a, 3);
    }

    [Fact]
    public void BackKeyGoesToTheBoxOnTop()
    {
        StartMenu(0, 0);
        Click(Card(0), "PetBoxOnClick");
        PressBack();
        Assert.False(PetBox.Instance.gameObject.activeSelf);
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void BackKeyIsIgnoredWhileLoading()
    {
        StartMenu(0, 0);
        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        LevelInfoBoxControl.Instance.SendMessage("StartGameBtOnClick");
        // One frame after the start tap the game scene has not shown a box yet.
        EngineLoop.Step();
        // No box of the game scene is shown yet: taken, the key would find none.
        PressBack();
        EngineLoop.Run(2);
        // The ignored key leaves loading to reach the game's player UI.
        Assert.Equal(UIBoxType.GamePlayerUI, GameUIManager.Instance.curBoxType);
    }

    [Fact]
    public void PercentTextsShowWholePercents()
    {
        StartMenu(6000, 0, 104);
        // A first character at level 4 shows a bonus of +15%.
        Assert.Equal("+15%", Card(0).ScoreAddText.text);
        Click(Card(0), "PetBoxOnClick");
        // Two pet upgrades from 6000 coins raise the skill text from 10% to 15%.
        Click(PetBox.Instance, "UpgradeOnClick");
        Click(PetBox.Instance, "UpgradeOnClick");
        Assert.Equal("金币双倍概率提高15%", PetBox.Instance.skill1Text.text);
    }

    [Fact]
    public void JewelCostIsPaidInJewels()
    {
        StartMenu(500, 150);
        // The third card's summon costs 100 jewels, taking 150 down to 50, and the coins are
        // untouched.
        Click(Card(2), "UpgradeOnClick");
        Assert.Equal(500, Coins);
        Assert.Equal(50, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));
        Assert.Equal(301, PlayerData.Instance.GetModelState()[2]);
    }

    [Fact]
    public void MaxLevelCardShowsFullLevelWithoutAButton()
    {
        // 100000 coins make sure the button is hidden because of the level and not because of
        // cost.
        StartMenu(100000, 0, 105);
        Assert.Equal(new[] { "小勇 等级5", "满 级" }, new[] { Card(0).LVText.text, Card(0).upgradeText.text });
        Assert.True(Card(0).ManjiObj.activeSelf);
        Assert.False(Card(0).UpgradeBtObj.activeSelf);
        Assert.False(Card(0).upgradeBtn.enabled);
        Assert.False(Card(0).upgradeTipText.gameObject.activeSelf);
    }

    [Fact]
    public void BrowsingPetsWrapsBothWays()
    {
        PetBox pets = OpenPets(0);
        // Left from the first pet wraps to the fifth, lighting points[4]. Right from there wraps
        // back to the first.
        Click(pets, "LeftOnClick");
        Assert.Equal("锦鲤", pets.titleText.text);
        Assert.Equal(pets.pagePoint.onColor, pets.pagePoint.points[4].color);
        Click(pets, "RightOnClick");
        Assert.Equal("灵狐  等级1", pets.titleText.text);
        Assert.Equal(pets.pagePoint.onColor, pets.pagePoint.points[0].color);
    }

    [Fact]
    public void FirstSetStateSnapsToTheModelView()
    {
        StartMenu(0, 0, enter: false);
        ActorCameraController actor = ActorCameraController.Instance;
        // On the first SetState the camera snaps to the model view and stays there. The requested
        // ShowPet is not applied.
        actor.SetState(ActorCameraController.State.ShowPet);
        Assert.Equal(actor.showModelPos, actor.transform.localPosition);
        EngineLoop.Run(1.5f);
        Assert.Equal(actor.showModelPos, actor.transform.localPosition);
        Assert.Equal(ActorCameraController.State.ShowModel, actor.showState);
    }

    [Fact]
    public void FullScreenKeepsThePreviousTiersLayer()
    {
        StartMenu(0, 0, enter: false);
        BlackBGControl.Instance.Show(UIBoxType.GiftBox);
        // A full-screen box shown after a dialog keeps the dialog tier's layer, 15 here, but drops
        // to order 0 and alpha 0.
        BlackBGControl.Instance.Show(UIBoxType.CharacterSelectBox);
        EngineLoop.Run(0.5f);
        tk2dSprite sprite = BlackBGControl.Instance.blackSprite;
        Assert.Equal(15, sprite.gameObject.layer);
        Assert.Equal(0, sprite.GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(0f, sprite.color.a, 3);
    }
}
