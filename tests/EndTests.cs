/*
 * Drives the end of a run inside the engine: death, the reborn offer, giving up, winning and the
 * way back to the menu. Each test boots a level with Boot, acts, then advances simulated time with
 * EngineLoop before checking boxes, guides and the profile. ReadProfile only proves saving when it
 * is called after the action being checked. The Engine collection keeps these tests from running
 * in parallel with others that touch the same static singletons.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EndTests
{
    static Transform Player { get { return PlayerController.Instance.transform; } }
    static GameGuideBox Guide { get { return GameGuideBox.Instance; } }

    static void Die()
    {
        // Subtracting the whole maximum takes HP to zero or below from any current value; the one
        // second after it gives the death handling time to open boxes and stop actors.
        GameData.Instance.AddPlayerHP(-GameData.Instance.MaxPlayerHP);
        EngineLoop.Run(1);
    }

    /// <summary>Reads the saved profile afresh, as the next start of the program does.</summary>
    static void ReadProfile()
    {
        // Nulling this private static field means the next PlayerData.Instance cannot be the
        // object held in memory; if the field were renamed, GetField would return null and this
        // line would throw.
        typeof(SingletonBase<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void DeathOffersTheRebornBoxWithItsGuide()
    {
        Boot.StartLevel();
        Die();
        Assert.True(RebornBox.Instance.gameObject.activeSelf);
        Assert.True(Guide.GameRebornGuideGO.activeSelf);
    }

    [Fact]
    public void RebornRunsOnWithTheCameraFollowingAndTheFogAndShadowsBack()
    {
        Boot.StartLevel(true);
        PlayerController.Instance.StartSpringJump(Player.position);
        GameObject shadow = Player.GetComponent<ShadowController>().shadow;
        Die();
        Assert.False(shadow.activeSelf || PlayerCamera.Instance.isRunning);

        // The handler is reached through SendMessage, as a click would reach it; the shadow is
        // back at once, before any time passes.
        Guide.SendMessage("GameRebornGuideBtnOnClick");
        Assert.True(shadow.activeSelf);
        float z = Player.position.z;
        // In 3.1 seconds the player must pass 50 units, at least about 16 a second, and the
        // camera's z must match to one decimal place.
        EngineLoop.Run(3.1f);
        Assert.True(Player.position.z > z + 50);
        Assert.Equal(Player.position.z, PlayerCamera.Instance.transform.position.z, 1);
        // 190/255 is about 0.745, compared to two decimal places.
        Assert.Equal(190f / 255f, RenderSettings.fogColor.g, 2);
    }

    [Fact]
    public void GivingUpShowsTheScoreBoxAndCloseGoesToTheMenuWithTheCoinsSaved()
    {
        Boot.StartLevel();
        EngineLoop.Run(0.5f);
        int coins = GameData.Instance.CollectCoin;
        Assert.True(coins > 0);
        Die();
        // Closing the reborn box counts as giving up, so the score box opens without a next
        // button.
        RebornBox.Instance.SendMessage("CloseOnClick");
        Assert.True(ScoreBox.Instance.gameObject.activeSelf);
        Assert.False(ScoreBox.Instance.nextButton.activeSelf);
        Assert.Equal(coins.ToString(), ScoreBox.Instance.coinText.text);
        ReadProfile();
        Assert.Equal(coins, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));

        ScoreBox.Instance.SendMessage("CloseOnClick");
        EngineLoop.Run(2);
        Assert.True(GameUIManager.Instance == null);
        Assert.Equal(UIBoxType.LevelInfoBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void BeatingTheBossOfTheCurrentLevelWinsRaisesTheChallengeLevelAndNextPlaysIt()
    {
        Boot.StartLevel(true);
        // The boss is placed 60 units ahead and struck for 100 at once; 15 seconds leave time for
        // it to die and the win to be handled.
        Boot.Place<AlligatorBoss>("AlligatorBoss", new Vector3(0, 0, Player.position.z + 60)).BeAttack(100);
        EngineLoop.Run(15);
        Assert.True(GameData.Instance.isWin);
        Assert.False(GameData.Instance.isStartRun);
        Assert.Equal(2, PlayerData.Instance.GetCurrentChallengeLevel());
        Assert.True(ScoreBox.Instance.nextButton.activeSelf);
        Assert.True(Guide.GameEndingScoreNextGuideGO.activeSelf);

        ScoreBox.Instance.SendMessage("NextOnClick");
        EngineLoop.Run(2);
        Assert.Equal(2, PlayerData.Instance.GetSelectedLevel());
        Assert.True(GameData.Instance.isStartRun);
    }

    [Fact]
    public void AWinOnAnOlderLevelKeepsTheChallengeLevel()
    {
        Boot.StartLevel();
        PlayerData.Instance.SetCurrentChallengeLevel(3);
        GameController.Instance.Win();
        Assert.Equal(3, PlayerData.Instance.GetCurrentChallengeLevel());
        Assert.True(ScoreBox.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void AWinOnTheLastLevelShowsNoNext()
    {
        // The setup action stores a prepared profile under the PlayerData key before the level
        // loads; the asserts expect it to make this the last level, with challenge level 5.
        Boot.StartLevel(true, () => PlayerPrefs.SetString("PlayerData", ";101|200|300;101;101|101|5|5|0;XunBao;000000;"));
        GameController.Instance.Win();
        Assert.True(ScoreBox.Instance.gameObject.activeSelf);
        Assert.False(ScoreBox.Instance.nextButton.activeSelf || Guide.GameEndingScoreNextGuideGO.activeSelf);
        Assert.Equal(5, PlayerData.Instance.GetCurrentChallengeLevel());
    }

    [Fact]
    public void DeathStopsTheHelpersBullets()
    {
        Boot.StartLevel();
        BossModelBulletManager.Instance.StarFire();
        Die();
        Assert.False(BossModelBulletManager.Instance.isFiring);
        Assert.False(PlayerController.Instance.isHuluFly);
    }

    [Fact]
    public void TheGuidesShowOnlyWhileTheirFlagsAreOn()
    {
        Boot.StartLevel();
        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.GameRebornGuide);
        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.GameEndingScoreCloseGuide);
        Die();
        Assert.True(RebornBox.Instance.gameObject.activeSelf);
        Assert.False(Guide.gameObject.activeSelf);
        RebornBox.Instance.SendMessage("CloseOnClick");
        Assert.True(ScoreBox.Instance.gameObject.activeSelf);
        Assert.False(Guide.gameObject.activeSelf);
    }

    [Fact]
    public void TheDailyCountsOutlastTheSceneAndNoLabelStaysUp()
    {
        Boot.StartLevel();
        DailyMissionCheckManager.Instance.Check(DailyMissionType.KillBoss, 1);
        DropItemManager.Instance.DropCoin(1, true);
        // DropItem.isShowing is static, so only the handling on leaving clears it; one Step must
        // be enough, or the flag would carry into the menu.
        Assert.True(DropItem.isShowing);
        GameController.Instance.BackToMenu();
        EngineLoop.Step();
        Assert.False(DropItem.isShowing);
        EngineLoop.Run(2);
        Assert.Equal("1", DailyMissionControllor.Instance.countTexts[(int)DailyMissionType.KillBoss].text);
        ReadProfile();
        Assert.Equal(1, DailyMissionCheckManager.Instance.missionCount[DailyMissionType.KillBoss]);
    }
}
