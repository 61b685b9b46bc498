/*
 * Covers pickups: coins, the leaf, the magnet, speed-up, enlarge, shield, love, the saucer,
 * springs and spring beds. Props are either met on the level's own track by stepping the player
 * forward with RunTo, or placed just ahead of the player with Ahead<T>. Effects are read back from
 * GameData, PlayerController and the particle and audio singletons. Durations are set on GameData
 * before the pickup is taken, so each effect's end can be checked after a known number of seconds.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PickupTests
{
    static Transform Player { get { return PlayerController.Instance.transform; } }
    static GameData Data { get { return GameData.Instance; } }

    /// <summary>A prop placed dz ahead of the player (and dx to the side).</summary>
    static T Ahead<T>(int id, float dz, float dx = 0) where T : PropBase
    {
        // The item type follows the prop class: CoinProp is placed as Coin, LeafProp as Score, and
        // every other prop as Prop.
        ItemType type = typeof(T) == typeof(CoinProp) ? ItemType.Coin : typeof(T) == typeof(LeafProp) ? ItemType.Score : ItemType.Prop;
        T prop = Boot.MakeItem<T>(id, type, Player.position + new Vector3(dx, 0, dz));
        // isCanBeAbsorb is cleared on every prop placed this way.
        prop.isCanBeAbsorb = false;
        return prop;
    }

    /// <summary>
    /// Advances one engine step at a time until the player reaches z. It never returns if the
    /// player stops moving, for example when paused or dead.
    /// </summary>
    static void RunTo(float z)
    {
        while (Player.position.z < z) EngineLoop.Step();
    }

    [Fact]
    public void CoinsAndALeafAddCoinsScoreAndEnergy()
    {
        Boot.StartLevel();
        RunTo(35);

        // Three coins (1 coin, 1 energy each) and a leaf (10 score, 2 energy) on the track.
        Assert.Equal(3, Data.CollectCoin);
        Assert.Equal(10, Data.ScoreCount);
        Assert.Equal(5, Data.CurEnergyNum);
        // The daily GetCoin mission counts the same three coins as CollectCoin.
        Assert.Equal(3, DailyMissionCheckManager.Instance.missionCount[DailyMissionType.GetCoin]);
        Assert.Contains("GetLeaf", AudioManger.Instance.playingSounds);
        Assert.True(PlayerParticleController.Instance.particleArr[(int)PlayerParticleType.GetScore].activeSelf);
    }

    [Fact]
    public void PickupsPayDoubleAtRateOneAndSingleAtRateZero()
    {
        Boot.StartLevel(true);
        // At rate 0 a coin pays 1. At rate 1 the next coin pays 2, taking the total from 1 to 3,
        // and the leaf pays 20 instead of 10.
        Data.coinDoubleRate = 0;
        Ahead<CoinProp>(1, 2);
        EngineLoop.Run(0.2f);
        Assert.Equal(1, Data.CollectCoin);

        Data.coinDoubleRate = 1;
        Data.scoreDoubleRate = 1;
        Ahead<CoinProp>(1, 2);
        // The leaf is offset by 0.1 in x so it does not sit on exactly the same spot as the coin
        // placed with it.
        Ahead<LeafProp>(2, 2, 0.1f);
        EngineLoop.Run(0.2f);
        Assert.Equal(3, Data.CollectCoin);
        Assert.Equal(20, Data.ScoreCount);
    }

    [Fact]
    public void TheMagnetPullsCoinsInOnceEachAndEndsAfterItsTime()
    {
        Boot.StartLevel();
        Data.magnetTime = 3;
        // The magnet at z 40, then three coins one lane to the right.
        RunTo(70);
        // Six coins means the three earlier track coins plus the three the magnet pulled in from
        // the next lane.
        Assert.Equal(6, Data.CollectCoin);
        Assert.True(PlayerController.Instance.magnetCheck.activeSelf);

        // Two more seconds pass with the count unchanged, so no coin was paid twice, and by then
        // the 3 s magnet has switched off.
        EngineLoop.Run(2);
        Assert.Equal(6, Data.CollectCoin);
        Assert.False(PlayerController.Instance.magnetCheck.activeSelf);
    }

    [Fact]
    public void SpeedUpAndEnlargeLastTheirTime()
    {
        Boot.StartLevel(true);
        Data.speedUpTime = 1;
        Data.superPowerTime = 2;
        Ahead<SpeedUpProp>(6, 1);
        Ahead<SuperPowerProp>(7, 1);
        EngineLoop.Run(0.1f);
        // Normal running covers about 20 per second. With the speed-up, 0.5 s covers 19–21, about
        // 40 per second, i.e. double speed, while enlarge doubles the player's scale.
        float z = Player.position.z;
        EngineLoop.Run(0.5f);
        Assert.InRange(Player.position.z - z, 19, 21);
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        Assert.Equal(2, Player.localScale.x);

        // After both timers (1 s and 2 s) have run out, 0.5 s covers only 9–11 again and the scale
        // is back to 1.
        EngineLoop.Run(2);
        z = Player.position.z;
        EngineLoop.Run(0.5f);
        Assert.InRange(Player.position.z - z, 9, 11);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
        Assert.Equal(1, Player.localScale.x);
    }

    [Fact]
    public void TheShieldIsRefusedWhileEnlargedAndOtherwiseLastsItsTime()
    {
        Boot.StartLevel(true);
        Data.protectShieldTime = 1;
        // The enlarge lasts 0.5 s. The first shield is met inside it, so it stays active and is
        // not taken. After 0.2 + 0.5 = 0.7 s the enlarge is over and the second shield is taken.
        PlayerController.Instance.StartEnlarge(0.5f);
        ProtectShieldProp refused = Ahead<ProtectShieldProp>(5, 1);
        EngineLoop.Run(0.2f);
        Assert.True(refused.gameObject.activeSelf);
        Assert.False(PlayerController.Instance.protectShield.activeSelf);

        EngineLoop.Run(0.5f);
        Ahead<ProtectShieldProp>(5, 1);
        EngineLoop.Run(0.2f);
        Assert.True(PlayerController.Instance.protectShield.activeSelf);
        EngineLoop.Run(1);
        Assert.False(PlayerController.Instance.protectShield.activeSelf);
    }

    [Fact]
    public void LoveHealsWithItsParticleAndTheSaucerEntersSpace()
    {
        Boot.StartLevel(true);
        // HP drops from 100 to 30, and the love prop brings it to 80, a heal of 50. The AddHp2
        // particle is gone again within 3 s.
        Data.AddPlayerHP(-70);
        Ahead<LoveProp>(4, 1);
        Ahead<SpaceProp>(8, 1);
        EngineLoop.Run(0.2f);
        Assert.Equal(80, Data.CurPlayerHP);
        Assert.True(Data.isSpaceGame);
        GameObject particle = PlayerParticleController.Instance.particleArr[(int)PlayerParticleType.AddHp2];
        Assert.True(particle.activeSelf);
        EngineLoop.Run(3);
        Assert.False(particle.activeSelf);
    }

    [Fact]
    public void TheSpringJumpsHighAndLands()
    {
        Boot.StartLevel(true);
        Ahead<SpringProp>(9, 1);
        // By 0.7 s the spring jump has risen above 5 and the player is still airborne. By 1.3 s it
        // has landed back at the ground height of y 0.5.
        EngineLoop.Run(0.7f);
        Assert.Equal(PlayerState.Jump, Data.CurPlayerState);
        Assert.True(PlayerController.Instance.GetJumpHight() > 5);
        Assert.False(PlayerController.Instance.IsPlayerGrounded());

        EngineLoop.Run(0.6f);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
        Assert.Equal(0.5f, Player.position.y, 3);
    }

    [Fact]
    public void TheSpringBedFliesThePlayerToItsTargetLane()
    {
        Boot.StartLevel(true);
        SpringBedProp bed = Ahead<SpringBedProp>(10, 1);
        // The target sits one lane right (1.7) and 30 ahead of the bed. The player must be in
        // flight above y 1 at 0.5 s and end in the right lane at the target's x.
        bed.targetPosition = new GameObject("Target").transform;
        bed.targetPosition.position = bed.transform.position + new Vector3(1.7f, 0, 30);
        bed.laneType = LaneType.Right;
        EngineLoop.Run(0.5f);
        Assert.True(PlayerController.Instance.isGoingPath);
        Assert.True(Player.position.y > 1);

        EngineLoop.Run(0.6f);
        Assert.Equal(LaneType.Right, PlayerController.Instance.laneType);
        Assert.Equal(bed.targetPosition.position.x, Player.position.x, 1);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
    }

    [Fact]
    public void SpringsAreSmashedWhileEnlarged()
    {
        Boot.StartLevel(true);
        // While enlarged, both the spring and the bed are deactivated on contact, and the player
        // never leaves the ground.
        PlayerController.Instance.StartEnlarge(5);
        SpringProp spring = Ahead<SpringProp>(9, 1);
        SpringBedProp bed = Ahead<SpringBedProp>(10, 1, 0.2f);
        EngineLoop.Run(0.2f);
        Assert.False(spring.gameObject.activeSelf);
        Assert.False(bed.gameObject.activeSelf);
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        Assert.Equal(0.5f, Player.position.y, 3);
    }

    [Fact]
    public void CoinsComingNearAreMarkedLarger()
    {
        Boot.StartLevel(true);
        // The coin starts 8 ahead. At about 20 per second the player covers 7.6 in 0.38 s, leaving
        // it about 0.4 away, where its model must be scaled to 1.5.
        CoinProp coin = Ahead<CoinProp>(1, 8);
        EngineLoop.Run(0.38f);
        Assert.Equal(1.5f, coin.modelTran.localScale.x, 2);
    }
}
