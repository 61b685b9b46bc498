/*
 * Starts a level through Boot, drives frames with EngineLoop and checks run bonuses read from the
 * game's singletons. The tests cover each pet's double chances, the character's coin bonus paid on
 * a win, a shielded obstacle hit, toad kills for a level mission and the HUD at the start.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the classes of one collection one at a time, which these need because they all share
/// static state such as GameData.Instance and Time.
/// </summary>
[Collection("Engine")]
public class BonusTests
{
    static GameData Data { get { return GameData.Instance; } }

    static Vector3 Ahead(float dz, float dx = 0)
    {
        return PlayerController.Instance.transform.position + new Vector3(dx, 0, dz);
    }

    [Theory]
    [InlineData(102, 0.1f, 0)]
    [InlineData(302, 0, 0.1f)]
    [InlineData(404, 0, 0.2f)]
    [InlineData(504, 0.2f, 0)]
    public void TheRunTakesThePetsDoubleChanceAsItsSkillSays(int pet, float coinRate, float scoreRate)
    {
        // The rates are asserted with no frame run after StartLevel. Float Equal is exact here, so
        // each rate must match its literal to the bit.
        Boot.StartLevel(true, () =>
        {
            PlayerData.Instance.UpdatePetState(pet);
            PlayerData.Instance.SetSelectedPet(pet);
        });
        Assert.Equal(coinRate, Data.coinDoubleRate);
        Assert.Equal(scoreRate, Data.scoreDoubleRate);
    }

    [Fact]
    public void TheCharactersBonusIsPaidOnceOnTheRunsCoinsWhereTheScoreBoxAddsThem()
    {
        Boot.StartLevel(true, () => { PlayerData.Instance.UpdateModelState(305); PlayerData.Instance.SetSelectedModel(305); });
        PlayerController.Instance.ShowProtectShield(5);
        // With coinDoubleRate 0 the shielded hit on the toad pays 5 coins. At rate 1 the same hit
        // pays double, 10, for a total of 15.
        Data.coinDoubleRate = 0;
        Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(1));
        EngineLoop.Run(0.1f);
        Assert.Equal(5, Data.CollectCoin);
        Data.coinDoubleRate = 1;
        Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(1));
        EngineLoop.Run(0.1f);
        Assert.Equal(5 + 10, Data.CollectCoin);

        // 31 coins at +30%, rounded once.
        Data.CollectCoin += 16;
        // Read before Win, so the check below proves the profile gains exactly the 40 the score
        // box shows.
        int coins = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
        GameController.Instance.Win();
        Assert.Equal("40", ScoreBox.Instance.coinText.text);
        Assert.Equal(coins + 40, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
    }

    [Fact]
    public void AnObstacleHitWhileShieldedFliesOffOnceThenHides()
    {
        Boot.StartLevel(true);
        PlayerController.Instance.ShowProtectShield(5);
        ObstacleBase obstacle = Boot.MakeItem<ObstacleBase>(11, ItemType.CommonObstacle, Ahead(1));
        EngineLoop.Run(0.1f);
        Assert.Equal(100, Data.CurPlayerHP);
        // A blast on the way does not knock it again: it goes on at six times the run speed.
        float z = obstacle.transform.position.z;
        obstacle.BeAttackedAnimation();
        EngineLoop.Run(0.4f);
        // 120 per second for 0.4 s is 48. Precision 0 rounds both sides, so the distance moved
        // need only round to 48.
        Assert.Equal(0.4f * 120, obstacle.transform.position.z - z, 0);
        EngineLoop.Run(0.6f);
        Assert.False(obstacle.gameObject.activeSelf);
    }

    [Fact]
    public void ToadsBeatenCountForLevelThreesMissionOnceEach()
    {
        // A saved profile open up to level 3.
        Boot.StartLevel(true, () => PlayerPrefs.SetString("PlayerData", ";101|200|300;101;101|101|3|3|0;XunBao;000000;"));
        Assert.Equal(MissionCheckManager.CheckType.KillHaMa, Data.curMissionType);
        PlayerController.Instance.ShowProtectShield(5);
        HaMaObs toad = Boot.MakeMonster<HaMaObs>(21, ItemType.HaMaJing, Ahead(1));
        EngineLoop.Run(0.1f);
        // The shielded run already beat this toad, so beating it again adds nothing. With the
        // second toad the count is 2, not 3.
        toad.BeAttackedAnimation();
        Boot.MakeMonster<LeftHaMaObs>(26, ItemType.HaMaJing, Ahead(2)).BeAttackedAnimation();
        Assert.Equal("2", MissionState.Instance.stateText.text);
    }

    [Fact]
    public void TheHUDShowsFullHPAndNoEnergyAsTheRunStarts()
    {
        Boot.StartLevel();
        Assert.Equal(1, PlayerInfo.Instance.hpProgress.progress);
        Assert.Equal(0, PlayerInfo.Instance.energyProgress.progress);
    }
}
