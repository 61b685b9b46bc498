/*
 * Exercises obstacle and monster behaviour against the running game. Each test starts a level with
 * Boot.StartLevel, places items a little ahead of the player with Boot.MakeItem or
 * Boot.MakeMonster, and advances the game with EngineLoop.Run. It then checks the shared GameData
 * and PlayerController singletons and each monster's own flags and animator triggers. Because
 * every test rebuilds and reads the same singletons, the order of steps within a test matters:
 * later placements see the player state left by earlier ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The xUnit "Engine" collection stops these tests running in parallel with the other test classes
/// that share it, since they all drive the same singleton game state.
/// </summary>
[Collection("Engine")]
public class ObstacleTests
{
    static Transform Player { get { return PlayerController.Instance.transform; } }
    static GameData Data { get { return GameData.Instance; } }

    /// <summary>
    /// Offsets are relative to the player's current position, so dx 1.7 lands one lane to the right
    /// of the player, and dy lifts the item off the ground.
    /// </summary>
    static Vector3 Ahead(float dz, float dx = 0, float dy = 0)
    {
        return Player.position + new Vector3(dx, dy, dz);
    }

    /// <summary>
    /// Reads the most recent trigger name set on the monster's child Animator, or null when none
    /// was set, so tests can check which animation the monster was last told to play.
    /// </summary>
    static string LastTrigger(MonsterBase monster)
    {
        return monster.GetComponentInChildren<Animator>().triggers.LastOrDefault();
    }

    [Fact]
    public void AnObstacleHurtsUnlessShieldEnlargedOrMustKillKnocksItAway()
    {
        Boot.StartLevel(true);
        ObstacleBase hurts = Boot.MakeItem<ObstacleBase>(11, ItemType.CommonObstacle, Ahead(1));
        EngineLoop.Run(0.1f);
        // A single plain obstacle takes the player from 100 to 80 HP, a hit of 20.
        Assert.Equal(80, Data.CurPlayerHP);
        Assert.True(hurts.isHurtPlayer);

        // Three identical monsters are hit in turn: one with the shield up, one while enlarged,
        // one with isMustKill set. None of them may cost HP, so HP must still read 80 at the end.
        PlayerController.Instance.ShowProtectShield(1);
        HaMaObs shielded = Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(1));
        EngineLoop.Run(0.1f);
        PlayerController.Instance.StartEnlarge(1);
        HaMaObs enlarged = Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(1));
        EngineLoop.Run(0.1f);
        Data.isMustKill = true;
        HaMaObs mustKill = Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(1));
        EngineLoop.Run(0.1f);

        // The shadow check shows that a knocked-away monster also drops its ground shadow at once.
        Assert.Equal(80, Data.CurPlayerHP);
        foreach (HaMaObs monster in new[] { shielded, enlarged, mustKill })
        {
            Assert.False(monster.isHurtPlayer);
            Assert.Equal("BeHitTrigger", LastTrigger(monster));
            Assert.False(monster.shadow.activeSelf);
        }
        // Knocked away for a second, then hidden; its rewards were paid.
        Assert.Equal(15, Data.CollectCoin);
        // One more second is enough for the first knocked-away monster to be hidden.
        EngineLoop.Run(1);
        Assert.False(shielded.gameObject.activeSelf);
    }

    [Fact]
    public void MonstersRunAtThePlayerStayOrCrossAsTheirKindDoes()
    {
        Boot.StartLevel(true);
        // The runner and the stayer start 40 ahead. After 1.7 s the runner must have moved more
        // than 1 toward the player, while the stayer, one lane over, keeps its z.
        HaMaObs runner = Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(40), 10);
        MeiNvObs stayer = Boot.MakeMonster<MeiNvObs>(24, ItemType.CommonObstacle, Ahead(40, 1.7f), 10);
        // The bat hovers 2.5 up, but its shadow must sit at ground height y 0, checked to three
        // decimals.
        BianFuObs bat = Boot.MakeMonster<BianFuObs>(22, ItemType.BianFuJing, Ahead(40, 0, 2.5f), 10);
        LeftHaMaObs crosser = Boot.MakeMonster<LeftHaMaObs>(26, ItemType.HaMaJing, Ahead(60));
        float runnerZ = runner.transform.position.z, stayerZ = stayer.transform.position.z;
        EngineLoop.Run(1.7f);

        Assert.Equal("RunTrigger", LastTrigger(runner));
        Assert.True(runner.transform.position.z < runnerZ - 1);
        Assert.Equal(stayerZ, stayer.transform.position.z);
        Assert.NotEqual("RunTrigger", LastTrigger(stayer));
        Assert.Equal(0, bat.shadow.transform.position.y, 3);

        float x = crosser.transform.position.x;
        crosser.TriggerItemAnimation();
        EngineLoop.Run(1);
        // The crosser moves sideways only after TriggerItemAnimation, and covers about 10 in x
        // within one second, compared at zero decimals.
        Assert.Equal(x + 10, crosser.transform.position.x, 0);
    }

    [Fact]
    public void TheEggOpensWhenTriggeredAndExplodesOnlyOnceOpen()
    {
        Boot.StartLevel(true);
        // The callback gives each egg a fresh "Chick" model object before the test uses it. This
        // closed egg is touched without being triggered, so no FireCracker sound may play.
        AngryEggObs closed = Boot.MakeMonster<AngryEggObs>(27, ItemType.CommonObstacle, Ahead(1), 0, e => e.modelObj = new GameObject("Chick"));
        EngineLoop.Run(0.1f);
        Assert.DoesNotContain("FireCracker", AudioManger.Instance.playingSounds);

        AngryEggObs egg = Boot.MakeMonster<AngryEggObs>(27, ItemType.CommonObstacle, Ahead(20), 0, e => e.modelObj = new GameObject("Chick"));
        // Triggering hides the chick at once. It reappears with OpenTrigger by 0.35 s, and the
        // FireCracker sound follows within a further 0.7 s.
        egg.TriggerItemAnimation();
        Assert.False(egg.modelObj.activeSelf);
        EngineLoop.Run(0.35f);
        Assert.Equal("OpenTrigger", LastTrigger(egg));
        Assert.True(egg.modelObj.activeSelf);
        EngineLoop.Run(0.7f);
        Assert.Contains("FireCracker", AudioManger.Instance.playingSounds);

        AngryEggObs attacked = Boot.MakeMonster<AngryEggObs>(27, ItemType.CommonObstacle, Ahead(30), 0, e => e.modelObj = new GameObject("Chick"));
        // Being attacked deactivates the egg immediately, with no engine step needed.
        attacked.BeAttackedAnimation();
        Assert.False(attacked.gameObject.activeSelf);
    }

    [Fact]
    public void TheFirecrackerAttacksTheObstaclesWithinSixOfWhereItLands()
    {
        Boot.StartLevel(true);
        NormalFireCrackerProp cracker = Boot.MakeItem<NormalFireCrackerProp>(30, ItemType.Prop, Ahead(1));
        // Setting forwardLen to 30 fixes where the cracker lands, which the target below
        // reproduces.
        cracker.forwardLen = 30;
        // It lands on the road's middle line, 30 ahead of where it was picked up.
        Vector3 target = new Vector3(0, 0.5f, cracker.transform.position.z + 30);
        // The near monster is 5.5 past the landing point, inside the radius of six; the far one is
        // at 7, outside it. So only the near one may show BeHitTrigger.
        MeiNvObs near = Boot.MakeMonster<MeiNvObs>(24, ItemType.CommonObstacle, target + new Vector3(0, 0, 5.5f));
        MeiNvObs far = Boot.MakeMonster<MeiNvObs>(24, ItemType.CommonObstacle, target + new Vector3(0, 0, 7f));
        EngineLoop.Run(1.2f);

        Assert.Equal("BeHitTrigger", LastTrigger(near));
        Assert.NotEqual("BeHitTrigger", LastTrigger(far));
        Assert.Contains("FireCracker", AudioManger.Instance.playingSounds);
    }

    [Fact]
    public void ObstaclesPassedUnhurtAreCountedByTheirSharedCounters()
    {
        Boot.StartLevel(true);
        // The player starts in the left lane at x -1.7, so dx 1.7 is the centre lane and dx 3.4
        // the right lane. Only the jump obstacle at dx 0 is in the player's path.
        Boot.MakeItem<ObstacleBase>(15, ItemType.CarObstacle, Ahead(5, 1.7f));
        Boot.MakeItem<ObstacleBase>(16, ItemType.MovingCar, Ahead(7, 3.4f));
        Boot.MakeItem<ObstacleBase>(14, ItemType.LadderObstacle, Ahead(9, 1.7f));
        Boot.MakeItem<ObstacleBase>(12, ItemType.JumpObstacle, Ahead(11));
        EngineLoop.Run(1);

        // The car and the moving car both add to JumpCarCount, giving 2, and the ladder adds 1 to
        // BusObstacleCount.
        Assert.Equal(2, Data.JumpCarCount);
        Assert.Equal(1, Data.BusObstacleCount);
        // The jump obstacle in the player's lane hurt the player, so it was not passed.
        Assert.Equal(0, Data.JumpObstacleCount);
        Assert.Equal(80, Data.CurPlayerHP);
    }
}
