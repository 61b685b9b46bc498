/*
 * Checks the extras around a run: the butterfly prop, fruit drops, coin and score labels, dropped
 * props and lights, the mission display, the new-player guide, the HUD bars and the moving
 * scenery. Each test boots a level, places items relative to the player with Ahead, advances time
 * with EngineLoop and reads the result from the game's own singletons. Tests that change static
 * state put it back before ending, so later tests do not inherit it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ExtrasTests
{
    static Transform Player { get { return PlayerController.Instance.transform; } }
    static GameData Data { get { return GameData.Instance; } }

    /// <summary>
    /// Offsets from where the player is now: with the player at z 10, Ahead(90) gives z 100 at the
    /// player's x and height.
    /// </summary>
    static Vector3 Ahead(float dz, float dx = 0) { return Player.position + new Vector3(dx, 0, dz); }

    [Fact]
    public void TheButterflyLeadsOverItsPlaceholdersTurningEachIntoItsProp()
    {
        Boot.StartLevel(true);
        // The setup gives the butterfly an animator child and makes that child its only render
        // object, which stays parked at y 1000 until the butterfly enters.
        LittleButterflyProp butterfly = Boot.MakeItem<LittleButterflyProp>(40, ItemType.Prop, Ahead(90), 0, b =>
        {
            b.animCon = Scenes.Make<Animator>("Butterfly", b.transform).gameObject.AddComponent<LittleButterflyAnimControl>();
            b.renderList = new[] { b.animCon.gameObject };
        });
        // Two placeholders at x -1.7 and 0, height 0.5: index 0 sits 130 ahead and index 1 at 130
        // + 15 = 145.
        UnSeeButterflyCoinProp[] coins = new[] { -1.7f, 0 }.Select((x, i) => Scenes.ItemPrefab<UnSeeButterflyCoinProp>(41, ItemType.Prop, 0,
            p => p.transform.position = new Vector3(x, 0.5f, Ahead(130 + 15 * i).z))).ToArray();
        Boot.Lay(coins);
        Assert.Equal(1000, butterfly.renderList[0].transform.localPosition.y);

        EngineLoop.Run(0.6f);
        Assert.Equal(LittleButterflyProp.State.Entering, butterfly.selfState);
        Assert.Equal("StartAction", butterfly.animCon.GetComponent<Animator>().triggers.Last());
        while (butterfly.selfState != LittleButterflyProp.State.Exiting) EngineLoop.Step();
        Assert.All(coins, c => Assert.False(c.gameObject.activeSelf));
        // Each became a coin where it stood, on the butterfly's way.
        Assert.Equal(2, coins[0].belongSection.itemList.Count(t => t.GetComponent<CoinProp>() != null));
        EngineLoop.Run(8);
        Assert.False(butterfly.gameObject.activeSelf);
        Assert.Null(LittleButterflyProp.Instance);
    }

    [Fact]
    public void FruitIsPickedByTheLevelsRatesCountedAndShownInItsSlot()
    {
        Boot.StartLevel(true);
        // Level 1 drops fruit 1 (Apple) at 0.1 and fruit 2 (Banana) at 0.05 against a roll of 1 to 100.
        int[] seeds = new int[3];
        // For each band, the first seed from 0 to 999 whose roll lands in it: 10 or below is an
        // apple, 11 to 15 a banana, above 15 no fruit.
        for (int band = 0; band < 3; band++)
            seeds[band] = Enumerable.Range(0, 1000).First(s =>
            {
                int roll = new System.Random(s).Next(1, 101);
                return band == 0 ? roll <= 10 : band == 1 ? roll > 10 && roll <= 15 : roll > 15;
            });
        foreach (int seed in seeds)
        {
            // Seeding UnityEngine.Random with it, the test expects the drop roll to repeat the
            // roll found above; three drops give one apple and one banana.
            UnityEngine.Random.InitState(seed);
            DropItemManager.Instance.DropFruit(Player.position);
        }
        Assert.Equal(1, Data.appleConut);
        Assert.Equal(1, Data.bananaConut);
        Assert.Equal(new[] { "1", "1" }, PlayerInfo.Instance.FruitCountArr.Where(f => f.gameObject.activeSelf).Select(f => f.countText.text));
    }

    [Fact]
    public void CoinsAndScoreBatchIntoOneLabelAndNoneWhileOneShows()
    {
        Boot.StartLevel(true);
        DropItemManager drops = DropItemManager.Instance;
        // A label appears only on the third coin drop and shows the sum of all three, 4 + 4 + 4 =
        // 12.
        drops.DropCoin(4);
        drops.DropCoin(4);
        Assert.False(DropItem.isShowing);
        drops.DropCoin(4);
        Assert.True(DropItem.isShowing);
        Assert.Equal("12", GameObject.Find("coin").GetComponent<DropItem>().countText.text);

        drops.DropScore(30);
        // While the coin label is up, the 30 points are held and no Score label opens; once it is
        // down after 1.1 seconds, the held 30 shows.
        drops.DropScore(0, true);
        Assert.Null(GameObject.Find("Score"));
        EngineLoop.Run(1.1f);
        drops.DropScore(0, true);
        Assert.Equal("30", GameObject.Find("Score").GetComponent<DropItem>().countText.text);
        drops.Recycle(GameObject.Find("Score").transform);
        DropItem.isShowing = false;
    }

    [Fact]
    public void PropsLabelsAndLightsAreSpawnedAndRecycled()
    {
        Boot.StartLevel(true);
        DropItemManager drops = DropItemManager.Instance;
        drops.DropProp(Ahead(30), "1|2", "1|0");
        Assert.Contains(Physics.OverlapSphere(Ahead(30), 0.1f), c => c.GetComponentInParent<CoinProp>() != null);

        drops.ShowGetColorEgg();
        ShowLabel label = GameObject.Find("ShowLabel").GetComponent<ShowLabel>();
        Assert.Equal("收集元宝", label.coutText.text);
        // After 0.6 seconds the label has slid to x 0; 1.5 seconds later it and the light are
        // gone.
        EngineLoop.Run(0.6f);
        Assert.Equal(0, label.transform.position.x, 1);
        drops.DropDisappearLight(Ahead(10));
        Assert.NotNull(GameObject.Find("DropDisappear"));
        Assert.Equal(ItemDropType.Score.ToString(), drops.PlaceItem(ItemDropType.Score, Ahead(10)).name);
        EngineLoop.Run(1.5f);
        Assert.False(label.gameObject.activeSelf);
        Assert.Null(GameObject.Find("DropDisappear"));
    }

    [Fact]
    public void TheLevelsMissionReportsItsOwnTypeOnly()
    {
        Boot.StartLevel(true);
        Assert.Equal(MissionCheckManager.CheckType.GetCoin, Data.curMissionType);
        // Coins, score and the jump check are all raised, yet only the 7 coins show, since the
        // level's mission is GetCoin.
        Data.CollectCoin += 7;
        Data.ScoreCount += 50;
        MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.Jump, 3);
        Assert.Equal("7", MissionState.Instance.stateText.text);
    }

    [Fact]
    public void TheGuideCheckPromptsOncePerGuideItemUpToTheLevelsSteps()
    {
        Boot.StartLevel(true);
        NewPlayerGuide guide = GameGuideBox.Instance.NewPlayerGuideGO.GetComponent<NewPlayerGuide>();
        // A jump obstacle 2 ahead and 1.7 to the side starts the guide at its first step.
        ItemBase jump = Boot.MakeItem<ObstacleBase>(12, ItemType.JumpObstacle, Ahead(2, 1.7f));
        EngineLoop.Run(0.2f);
        Assert.Equal(GameGuideType.Jump, guide.curGuideType);
        // Level 1's first step shows bubble text 1.
        Assert.Equal(GuideTextData.Instance.GetText(1), GameGuideBox.Instance.TipText.text);

        // Out of the check and back in: still one step.
        jump.transform.position = Ahead(40, 1.7f);
        EngineLoop.Step();
        jump.transform.position = Ahead(2, 1.7f);
        // Four common obstacles at 5, 8, 11 and 14 ahead move the guide on to Left without
        // finishing it.
        for (int i = 0; i < 4; i++) Boot.MakeItem<ObstacleBase>(11, ItemType.CommonObstacle, Ahead(5 + 3 * i, 1.7f));
        EngineLoop.Run(1);
        Assert.Equal(GameGuideType.Left, guide.curGuideType);
        Assert.False(guide.isFinishNewPlayerGuide);
        Boot.MakeItem<ObstacleBase>(22, ItemType.BianFuJing, Ahead(2, 1.7f));
        EngineLoop.Run(0.2f);
        Assert.True(guide.isFinishNewPlayerGuide);
        // Past the level's steps no item prompts.
        Boot.MakeItem<ObstacleBase>(13, ItemType.WoodCask, Ahead(2, 1.7f));
        EngineLoop.Run(0.2f);
        Assert.Equal(GameGuideType.Jump, guide.curGuideType);
    }

    [Fact]
    public void TheHUDBarsFollowHPAndEnergyAndMustKillWaitsForAFullBar()
    {
        Boot.StartLevel(true);
        PlayerInfo hud = PlayerInfo.Instance;
        // Losing 25 HP leaves 0.75 and 50 energy shows 0.5, so both maxima here are 100; must-kill
        // is refused until the bar is full.
        Data.AddPlayerHP(-25);
        Data.CurEnergyNum = 50;
        Assert.Equal(0.75f, hud.hpProgress.progress);
        Assert.Equal(0.5f, hud.energyProgress.progress);
        hud.UseMustKillOnClick();
        Assert.False(Data.isMustKill);

        Data.CurEnergyNum = Data.MaxEnergy;
        Assert.Equal(1, hud.mustKillIcon.color.a);
        Assert.True(hud.mustKillPS.gameObject.activeSelf);
        // With superPowerTime 2 the energy drains over two seconds: 0.5 after one, then 0 and
        // must-kill off after 2.1.
        Data.superPowerTime = 2;
        hud.SendMessage("UseMustKillOnClick");
        Assert.True(Data.isMustKill);
        EngineLoop.Run(1);
        Assert.Equal(0.5f, hud.energyProgress.progress, 1);
        EngineLoop.Run(1.1f);
        Assert.False(Data.isMustKill);
        Assert.Equal(0, Data.CurEnergyNum);
    }

    [Fact]
    public void TheSceneryMovesAndFlashesUntilDisabled()
    {
        Boot.StartLevel(true);
        CloudMove clouds = Object.FindObjectOfType<CloudMove>();
        clouds.cloudTranArray[1].localPosition = new Vector3(95, 0, 0);
        EngineLoop.Run(0.2f);
        // The cloud moving 50 a second passed the right limit of 100 and came back at -100.
        Assert.InRange(clouds.cloudTranArray[1].localPosition.x, -100, -90);
        PathMove bird = Object.FindObjectOfType<PathMove>();
        Assert.NotEqual(bird.ItweenPath[0].nodes[0], bird.MoveObj.position);

        tk2dSprite flash = GameObject.Find("Flash").GetComponent<tk2dSprite>();
        // A disabled flash or cursor keeps its color, so their changes run only while active.
        flash.gameObject.SetActive(false);
        Color off = flash.color;
        EngineLoop.Run(0.5f);
        Assert.Equal(off, flash.color);
        EasyFontTextMesh cursor = GameObject.Find("Cursor").GetComponent<EasyFontTextMesh>();
        cursor.gameObject.SetActive(false);
        Color32 hidden = cursor.FontColorTop;
        EngineLoop.Run(0.5f);
        Assert.Equal(hidden, cursor.FontColorTop);

        // The background is activated only after its particles are set and quality is low, so what
        // runs on activation sees both; high quality is restored for later tests.
        QualitySetting.IsHighQuality = false;
        UI3DBackground background = Scenes.Make<UI3DBackground>("Background", null, false);
        background.particles = new[] { Scenes.Make<ParticleSystem>("Stars", background.transform) };
        background.gameObject.SetActive(true);
        EngineLoop.Step();
        QualitySetting.IsHighQuality = true;
        Assert.False(background.particles[0].gameObject.activeSelf);
    }
}
