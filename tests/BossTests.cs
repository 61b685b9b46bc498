/*
 * Drives boss fights through Boot, EngineLoop and the game's singletons. Each test lays a boss in
 * a lane ahead of the player and places attack points, firecrackers or hidden obstacles near it.
 * It then runs fixed spans of time and checks the boss's state, animator triggers, pooled
 * projectiles, HP and rewards. The helpers turn lane indexes into positions, measure the boss's
 * lead over the player and list the pooled objects still active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BossTests
{
    static Transform Player { get { return PlayerController.Instance.transform; } }
    static GameData Data { get { return GameData.Instance; } }
    static BossManager Bosses { get { return BossManager.Instance; } }

    /// <summary>A point in a lane (-1 left, 0 centre, 1 right) dz ahead of the player.</summary>
    static Vector3 Lane(float dz, int lane = 0, float y = 0.5f)
    {
        // Lanes are 1.7 apart on x and z is measured from the player, so Lane(2, -1) is (-1.7,
        // 0.5, player z + 2).
        return new Vector3(1.7f * lane, y, Player.position.z + dz);
    }

    /// <summary>The level started with the player in the left lane and a boss of that prefab dz ahead in the centre.</summary>
    static T StartWithBoss<T>(float dz) where T : BossBase
    {
        Boot.StartLevel(true);
        // The prefab is looked up by the type's name, so T must match a pooled prefab of that
        // name. The boss stands at height 0 in the centre lane.
        return Boot.Place<T>(typeof(T).Name, Lane(dz, 0, 0));
    }

    static float Ahead(BossBase boss)
    {
        return boss.transform.position.z - Player.position.z;
    }

    static string LastTrigger(BossBase boss)
    {
        // LastOrDefault gives null when no trigger has been set, which the lane-count test relies
        // on.
        return boss.bossAnimation.animator.triggers.LastOrDefault();
    }

    static T[] Active<T>() where T : Component
    {
        // Walks the pool's children and keeps only the active ones, so objects left inactive in
        // the pool are not counted. The result follows the pool's child order.
        return PathologicalGames.PoolManager.Pools["ItemPool"].transform.Cast<Transform>()
            .Select(t => t.GetComponent<T>()).Where(c => c != null && c.gameObject.activeSelf).ToArray();
    }

    static FireCrackerFlyAttackProp Firecracker(float attack)
    {
        // Placed two ahead in the left lane; attackBossHp is the damage it deals to the boss.
        FireCrackerFlyAttackProp cracker = Boot.Place<FireCrackerFlyAttackProp>("FireCrackerFlyAttackProp", Lane(2, -1));
        cracker.attackBossHp = attack;
        return cracker;
    }

    [Fact]
    public void TheTipsStartTheFightAndPauseForTheMiddleDialogBeforeTheNameHint()
    {
        Boot.StartLevel(true);
        PlayerController.Instance.StartMustKill();
        Boot.Place<BossEnterTipsProp>("BossEnterTipsProp", Lane(2));
        EngineLoop.Run(0.2f);

        Assert.True(Bosses.IsAttackingBoss);
        Assert.False(PlayerUI.Instance.bossModelButton.activeSelf);
        Assert.False(Data.isMustKill);
        Assert.True(GameMaterialsController.Instance.isRealTimeControl);
        // Level 1's first middle dialog: two lines of 2 s, the run paused meanwhile.
        Assert.True(Data.IsPause);
        Assert.True(DialogBox.Instance.gameObject.activeSelf);
        float z = Player.position.z;
        // 3.9 s after the start is short of the dialog's 4 s, so the run stays paused and the
        // player has not moved. 0.2 s more passes 4 s and the name hint shows.
        EngineLoop.Run(3.7f);
        Assert.True(Data.IsPause);
        Assert.Equal(z, Player.position.z);
        Assert.False(PlayerUI.Instance.bossNameHint.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.False(Data.IsPause);
        Assert.True(PlayerUI.Instance.bossNameHint.activeSelf);
        // The road eases back to straight.
        EngineLoop.Run(3.1f);
        Assert.Equal(0, Scenes.RoadMaterial.GetFloat("_TurnOnCurve"));
    }

    [Fact]
    public void TheBossWaitsThenHoldsItsDistanceLagsInTheSpeedUpAndStopsWhilePaused()
    {
        ScorpionBoss boss = StartWithBoss<ScorpionBoss>(120);
        Assert.Same(boss, Bosses.currentBoss);
        // The lead falls from 120 to 100 in the first second while the boss waits. By 3 s it is
        // following inside a 75 to 81 band, centred on x 0.
        EngineLoop.Run(1);
        Assert.Equal(BossBase.State.Waiting, boss.bossState);
        Assert.Equal(100, Ahead(boss), 0);
        EngineLoop.Run(2);
        Assert.Equal(BossBase.State.Following, boss.bossState);
        Assert.InRange(Ahead(boss), 75, 81);
        Assert.Equal(0, boss.transform.position.x, 2);

        // The speed-up lets the player close in, and within one second the lead drops into the 50
        // to 70 range.
        PlayerController.Instance.isBossModelSpeedUp = true;
        EngineLoop.Run(1);
        Assert.InRange(Ahead(boss), 50, 70);
        PlayerController.Instance.isBossModelSpeedUp = false;

        Data.IsPause = true;
        Vector3 pos = boss.transform.position;
        EngineLoop.Run(1);
        Assert.Equal(pos, boss.transform.position);
        Assert.Equal(0, boss.bossAnimation.animator.speed);
        Data.IsPause = false;
        // Checked with no frame run after unpausing, so the animator speed returns at once.
        Assert.Equal(1, boss.bossAnimation.animator.speed);

        // The other bosses register as the current one as they are laid.
        Assert.Same(Boot.Place<AlligatorBoss>("AlligatorBoss", Lane(150)), Bosses.currentBoss);
        Assert.Same(Boot.Place<SnakeBoss>("SnakeBoss", Lane(150)), Bosses.currentBoss);
    }

    [Fact]
    public void TheScorpionsClipSendsBladesThatFlyAtThePlayerHurtAndRecycle()
    {
        ScorpionBoss boss = StartWithBoss<ScorpionBoss>(60);
        // The attack point two ahead lists lanes 0 and -1. After 0.3 s the trigger is set but no
        // blade exists yet.
        Boot.PlaceAttack(BossAttackPoint.AttackType.AxeVertical, Lane(2), false, 0, -1);
        EngineLoop.Run(0.3f);
        Assert.Equal("VeticalAttackAction", LastTrigger(boss));
        Assert.Empty(Active<ScorpionAttack>());
        // The clip's event comes 0.5 s in: a blade in each lane, the left one in the player's way.
        EngineLoop.Run(0.3f);
        Assert.Equal(2, Data.bossAttackCount);
        Assert.Equal(2, Active<ScorpionAttack>().Length);
        // After 2 s the left blade has hit once for 20 HP, taking it from 100 to 80, while the
        // centre one is still active at x 0.
        EngineLoop.Run(2);
        Assert.Equal(1, Data.hitBossAttackCount);
        Assert.Equal(80, Data.CurPlayerHP);
        Assert.Single(Active<ScorpionAttack>());
        Assert.Equal(0, Active<ScorpionAttack>()[0].transform.position.x, 1);

        // The fast combined attack: a horizontal blade across the lanes, then the vertical ones.
        Boot.PlaceAttack(BossAttackPoint.AttackType.AxeHorizontalAndVertical, Lane(2), true, 1, 0);
        EngineLoop.Run(0.5f);
        Assert.Equal("FastVeticalAttackAction", LastTrigger(boss));
        Assert.Equal(5, Data.bossAttackCount);
        Assert.Contains("KnifeLight", AudioManger.Instance.playingSounds);
    }

    [Fact]
    public void TheAlligatorThrowsItsProjectilesIntoTheLanesPausedWithTheGame()
    {
        AlligatorBoss boss = StartWithBoss<AlligatorBoss>(60);
        EngineLoop.Run(0.5f);
        // Half a second passes first, then a stone attack is placed on lanes -1 and 1. Within 0.7
        // s both stones are active and counted.
        Boot.PlaceAttack(BossAttackPoint.AttackType.Stone, Lane(2), false, -1, 1);
        EngineLoop.Run(0.7f);
        Assert.Equal("AttackAction", LastTrigger(boss));
        AlligatorBossAttack[] stones = Active<AlligatorBossAttack>();
        Assert.Equal(2, stones.Length);
        Assert.Equal(2, Data.bossAttackCount);

        Data.IsPause = true;
        Vector3 pos = stones[0].transform.position;
        EngineLoop.Run(0.5f);
        Assert.Equal(pos, stones[0].transform.position);
        Data.IsPause = false;
        EngineLoop.Run(2);
        // The left one landed in the player's way; the right one lies in its lane until its time is up.
        Assert.Equal(1, Data.hitBossAttackCount);
        Assert.Equal(80, Data.CurPlayerHP);
        Assert.Equal(1.7f, Active<AlligatorBossAttack>().Single().transform.position.x, 1);
        EngineLoop.Run(8);
        Assert.Empty(Active<AlligatorBossAttack>());
    }

    [Fact]
    public void ThePassingBossRaisesStonesMovesTheSnakeToTheirLaneAndDropsRewards()
    {
        SnakeBoss boss = StartWithBoss<SnakeBoss>(30);
        UnseeBossObs obs = Boot.Place<UnseeBossObs>("UnseeBossObs", Lane(50, 1));
        obs.obsType = UnseeBossObs.ObsType.StoneObs;
        UnSeeBossAwardProp award = Boot.Place<UnSeeBossAwardProp>("UnSeeBossAwardProp", Lane(55, 1));
        // Positions are kept before running, to check that the stone appears exactly where the
        // hidden obstacle stood and that the coin lands on the award's spot.
        Vector3 obsPos = obs.transform.position, awardPos = award.transform.position;
        Assert.False(award.transform.GetChild(0).gameObject.activeSelf);
        EngineLoop.Run(1);

        Assert.False(obs.gameObject.activeSelf);
        Assert.Equal(1, Data.bossObsCount);
        ObstacleBase stone = Active<ObstacleBase>().Single(o => o.name == "StoneObs");
        Assert.Equal(obsPos, stone.transform.position);
        Assert.Equal(1.7f, boss.transform.position.x, 1);
        // The coin it turns into bounces down onto its spot.
        EngineLoop.Run(1);
        Assert.False(award.gameObject.activeSelf);
        Assert.Contains(award.belongSection.itemList, c => c.GetComponent<CoinProp>() != null && Vector3.Distance(c.position, awardPos) < 0.01f);
    }

    [Fact]
    public void EachFirecrackerHitLowersHPAndTheBarPushesTheBossBackAndBurstsCoins()
    {
        ScorpionBoss boss = StartWithBoss<ScorpionBoss>(60);
        EngineLoop.Run(1);
        Firecracker(40);
        while (boss.curHp == 100 && Time.time < 10) EngineLoop.Step();
        float before = Ahead(boss);

        Assert.Equal(60, boss.curHp);
        // 40 damage from 100 leaves 60, and the bar shows 60 / 100 = 0.6.
        Assert.Equal(0.6f, boss.hpProgress.progress, 3);
        Assert.Equal("HitAction", LastTrigger(boss));
        Assert.Contains("HitBoss", AudioManger.Instance.playingSounds);
        EngineLoop.Run(0.25f);
        // Eleven coins 36 degrees apart: ten spots, at five heights in mirrored pairs.
        Assert.Equal(5, Active<CoinProp>().Select(c => System.Math.Round(c.transform.position.y, 2)).Distinct().Count());
        EngineLoop.Run(0.15f);
        // 0.4 s after the hit the lead has grown by more than 3, which is the push back.
        Assert.True(Ahead(boss) > before + 3);
        Assert.Equal(11, Active<CoinProp>().Length);
        EngineLoop.Run(2);
        // Two seconds later the boss is back in the 75 to 81 band and all 11 coins have been
        // collected.
        Assert.InRange(Ahead(boss), 75, 81);
        Assert.Equal(11, Data.CollectCoin);
    }

    [Fact]
    public void AtZeroHPTheBossDiesDriftsAheadLaysItsRewardsAndEndsTheFight()
    {
        ScorpionBoss boss = StartWithBoss<ScorpionBoss>(60);
        boss.Init();
        Bosses.IsAttackingBoss = true;
        EngineLoop.Run(1);
        Firecracker(100);
        // A second firecracker, 8 ahead, is still flying when the first one kills the boss. The
        // pool check at the end expects it back in the pool.
        FireCrackerFlyAttackProp late = Boot.Place<FireCrackerFlyAttackProp>("FireCrackerFlyAttackProp", Lane(8, -1));
        while (boss.curHp > 0 && Time.time < 10) EngineLoop.Step();

        Assert.Null(Bosses.currentBoss);
        Assert.Same(boss, Bosses.deadBigBoss);
        Assert.False(boss.hpProgress.gameObject.activeSelf);
        Assert.Equal(20, PlayerController.Instance.magnetTime, 0);
        Assert.Equal(1, DailyMissionCheckManager.Instance.missionCount[DailyMissionType.KillBoss]);
        RoadSection reward = Active<RoadSection>().Single(s => s.name == "PropSectionInBossModel");
        Assert.Equal(18, reward.itemList.Count);
        // The reward section is laid 100 ahead of the player, checked to the nearest unit.
        Assert.Equal(Player.position.z + 100, reward.transform.position.z, 0);

        EngineLoop.Run(0.5f);
        Assert.False(boss.bossAnimation.gameObject.activeSelf);
        Assert.Single(Active<ParticleSystem>(), p => p.name == "FX_siwang01_hg");
        Assert.Equal("击败蝎子精", Active<ShowLabel>().Single().coutText.text);
        // The dead boss drifts ahead over the reward section, whose placeholders turn into coins.
        EngineLoop.Run(8);
        Assert.True(Ahead(boss) > 110);
        Assert.True(reward.itemList.Count > 18);
        Assert.True(Bosses.IsAttackingBoss);

        // 15.5 s after the kill the fight is over and the dead boss has been cleared.
        EngineLoop.Run(7);
        Assert.False(Bosses.IsAttackingBoss);
        Assert.Null(Bosses.deadBigBoss);
        Assert.Equal(1, Data.KillBossCount);
        // The boss initialised twice no longer follows the pause, and the firework still flying
        // at its death went back to the pool.
        Data.IsPause = true;
        Assert.Equal(1, boss.bossAnimation.animator.speed);
        // Spawning from the pool hands back the late firecracker's transform, which shows it was
        // despawned rather than left active.
        Assert.Same(late.transform, PathologicalGames.PoolManager.Pools["ItemPool"].Spawn("FireCrackerFlyAttackProp"));
        Data.IsPause = false;
        // The fight is remembered until the next run starts.
        Assert.True(Bosses.HasAttackBoss);
        Boot.StartLevel();
        Assert.False(Bosses.HasAttackBoss);
    }

    [Fact]
    public void TheHelperFiresAtTheSnakeUntilStoppedAndAgainAfterARevive()
    {
        SnakeBoss boss = StartWithBoss<SnakeBoss>(60);
        Bosses.IsAttackingBoss = true;
        EngineLoop.Run(0.1f);
        Assert.True(BossModelBulletManager.Instance.isFiring);
        Assert.True(PlayerController.Instance.isHuluFly);
        Assert.Contains("CallHuLu", AudioManger.Instance.playingSounds);
        // Bullets leave after the 1.6 s wind-up and reach the snake 80 ahead.
        EngineLoop.Run(1.6f);
        Assert.Equal(100, boss.curHp);
        Assert.True(PlayerParticleController.Instance.particleArr[(int)PlayerParticleType.HuLuFly].activeSelf);
        // By 2.9 s in, bullets that left at 1.6 s have reached the snake.
        EngineLoop.Run(1.2f);
        Assert.True(boss.curHp < 100);

        Data.IsPause = true;
        float hp = boss.curHp;
        EngineLoop.Run(1);
        Assert.Equal(hp, boss.curHp);
        Assert.DoesNotContain("Shoot", AudioManger.Instance.playingSounds);
        Data.IsPause = false;

        BossModelBulletManager.Instance.StopFire();
        // Two seconds let bullets already in flight land before HP is sampled, so the following
        // second shows no new ones arrive.
        EngineLoop.Run(2);
        hp = boss.curHp;
        EngineLoop.Run(1);
        Assert.Equal(hp, boss.curHp);
        Assert.False(PlayerController.Instance.isHuluFly);

        // Reborn restarts the firing on its own, without IsAttackingBoss being set again.
        Bosses.Reborn();
        Assert.True(BossModelBulletManager.Instance.isFiring);
        EngineLoop.Run(3);
        Assert.True(boss.curHp < hp);
    }

    [Fact]
    public void TheScorpionIgnoresPointsWithoutTwoLanesAndSpawnsVerticalBladesInSortedLaneOrder()
    {
        ScorpionBoss boss = StartWithBoss<ScorpionBoss>(60);
        // The point is deactivated either way, and a null LastTrigger shows that no attack clip
        // began.
        BossAttackPoint odd = Boot.PlaceAttack(BossAttackPoint.AttackType.AxeVertical, Lane(2), false, 1, 0, -1);
        EngineLoop.Run(1);
        Assert.False(odd.gameObject.activeSelf);
        Assert.Null(LastTrigger(boss));

        // A horizontal attack takes its own lanes, so the vertical one after it uses its own.
        Boot.PlaceAttack(BossAttackPoint.AttackType.AxeHorizontal, Lane(2), false, -1, 0);
        EngineLoop.Run(1);
        Boot.PlaceAttack(BossAttackPoint.AttackType.AxeVertical, Lane(2), false, 1, 0);
        EngineLoop.Run(0.6f);
        // Only vertical blades are read, in the pool's child order. The exact sequence 0 then 1.7
        // shows they were spawned in ascending lane order, though the point lists lane 1 before
        // lane 0.
        float[] xs = Active<ScorpionAttack>().Where(a => a.name == "ScorpionAttackVetical").Select(a => a.transform.position.x).ToArray();
        Assert.Equal(new[] { 0f, 1.7f }, xs.Select(x => (float)System.Math.Round(x, 1)));
    }

    [Fact]
    public void HitsAfterDeathAreIgnoredAndTiaoZhanHitsOnlyScore()
    {
        AlligatorBoss boss = StartWithBoss<AlligatorBoss>(60);
        // The second hit comes after death, so HP stays 0 and there is still only one reward
        // section and one boss kill.
        boss.BeAttack(100);
        EngineLoop.Run(0.5f);
        boss.BeAttack(10);
        EngineLoop.Run(0.5f);
        Assert.Equal(0, boss.curHp);
        Assert.Single(Active<RoadSection>(), s => s.name == "PropSectionInBossModel");
        Assert.Equal(1, DailyMissionCheckManager.Instance.missionCount[DailyMissionType.KillBoss]);

        // In TiaoZhan mode each 60 hit adds 100 score and leaves HP at 100, and the boss stays
        // current.
        Data.isTiaoZhanModel = true;
        AlligatorBoss challenged = Boot.Place<AlligatorBoss>("AlligatorBoss", Lane(60, 0, 0));
        Assert.False(challenged.hpProgress.gameObject.activeSelf);
        int score = Data.ScoreCount;
        challenged.BeAttack(60);
        challenged.BeAttack(60);
        Assert.Equal(100, challenged.curHp);
        Assert.Equal(score + 200, Data.ScoreCount);
        Assert.Same(challenged, Bosses.currentBoss);
    }

    [Fact]
    public void ProjectilesAreRecycledWhenTheBossIsGone()
    {
        AlligatorBoss boss = StartWithBoss<AlligatorBoss>(60);
        EngineLoop.Run(0.5f);
        Boot.PlaceAttack(BossAttackPoint.AttackType.Saw, Lane(2), true, 0, 1);
        EngineLoop.Run(0.5f);
        Assert.Equal(2, Active<AlligatorBossAttack>().Length);
        boss.BeAttack(100);
        // Two single frames after the kill are enough for every projectile to be recycled.
        EngineLoop.Step();
        EngineLoop.Step();
        Assert.Empty(Active<AlligatorBossAttack>());
    }
}
