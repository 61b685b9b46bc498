/*
 * Checks the run itself: level start and UI, track sections laid ahead of the player, movement
 * speed, camera and shadow following, fog and road-curve changes between environments, and pause,
 * death and jump handling. Tests either step the engine until the player reaches a z or run it for
 * a fixed time, then read GameData, the camera and the road material's shader properties. Two
 * tests set private PlayerData fields through reflection to reach states that public calls do not
 * expose.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class RunTests
{
    static Transform Player { get { return PlayerController.Instance.transform; } }

    [Fact]
    public void StartingALevelLoadsTheGameSceneAndStartsTheRun()
    {
        Boot.StartLevel();

        Assert.True(GameData.Instance.isStartRun);
        Assert.Equal(UIBoxType.GamePlayerUI, GameUIManager.Instance.curBoxType);
        Assert.True(PlayerUI.Instance.gameObject.activeSelf);
        Assert.False(LoadingPage.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void TheTrackIsLaidAheadAsThePlayerRunsWithItsItemsWiredAndCollectable()
    {
        Boot.StartLevel();
        while (Player.position.z < 150) EngineLoop.Step();

        // Sections of 100, end to end, each laid once its start is within 200 of the player.
        RoadSection[] laid = PathologicalGames.PoolManager.Pools["ItemPool"].transform.Cast<Transform>()
            .Select(t => t.GetComponent<RoadSection>()).Where(s => s != null).ToArray();
        Assert.Equal(new[] { 0f, 100, 200, 300 }, laid.Select(s => s.transform.position.z));
        Assert.Equal(EnvironmentType.SenLin, laid[2].environmentType);
        // The first item of the first section is a coin at (0, 0.5, 20) that points back to its
        // section. It is inactive once the player has collected it.
        CoinProp coin = laid[0].itemList[0].GetComponent<CoinProp>();
        Assert.Same(laid[0], coin.belongSection);
        Assert.Equal(new Vector3(0, 0.5f, 20), coin.transform.position);
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(GameData.Instance.CollectCoin >= 3);
    }

    [Fact]
    public void ThePlayerRunsWithTheCameraFollowingAndTheShadowOnTheGroundWhileInTheAir()
    {
        Boot.StartLevel(true);
        float z = Player.position.z;
        EngineLoop.Run(1);

        Assert.Equal(PlayerState.Normal, GameData.Instance.CurPlayerState);
        // About 20 per second of forward movement, with the camera's z kept within 0.1 of the
        // player's.
        Assert.InRange(Player.position.z - z, 19, 21);
        Assert.InRange(PlayerCamera.Instance.transform.position.z, Player.position.z - 0.1f, Player.position.z + 0.1f);
        GameObject shadow = Player.GetComponent<ShadowController>().shadow;
        Assert.False(shadow.activeSelf);

        // Within 5 of the ground, the shadow lies on it, larger with height.
        PlayerController.Instance.StartSpringJump(Player.position);
        EngineLoop.Run(0.1f);
        Assert.True(shadow.activeSelf);
        Assert.Equal(0, shadow.transform.position.y, 3);
        // Shadow scale is 1 plus 0.8 times the jump height. For example, a height of 2 gives a
        // scale of 2.6.
        Assert.Equal(1 + PlayerController.Instance.GetJumpHight() * 0.8f, shadow.transform.localScale.x, 2);
    }

    [Fact]
    public void EnteringASectionOfAnotherTypeChangesTheFogAndTheCurve()
    {
        Boot.StartLevel(true);
        EngineLoop.Run(3);
        // Early in the run the curve is on and the road texture scrolls with a negative x offset.
        Assert.Equal(1, Scenes.RoadMaterial.GetFloat("_TurnOnCurve"));
        Assert.True(Scenes.RoadMaterial.GetVector("_UVOffset").x < 0);

        // Section 2 (SenLin, a single-lane road) starts at z = 200; its 3 s fade is over by z = 270.
        while (Player.position.z < 270) EngineLoop.Step();
        // The SenLin fog colour is written as 0–255 channels divided by 255; the green and blue
        // channels are compared to two decimals.
        Color senLin = new Color(60f / 255f, 182f / 255f, 1);
        Assert.Equal(senLin.g, RenderSettings.fogColor.g, 2);
        Assert.Equal(senLin.b, Camera.main.backgroundColor.b, 2);
        Assert.Equal(0, Scenes.RoadMaterial.GetFloat("_TurnOnCurve"));

        // A bend asked for while the road still eases straight takes over from that tween.
        GameData.Instance.isStartRun = false;
        GameMaterialsController.Instance.ChangeCurve(RoadType.SingleTurnRoad);
        EngineLoop.Run(1);
        GameMaterialsController.Instance.ChangeCurve(RoadType.BridgeRoad);
        EngineLoop.Run(10.1f);
        Assert.Equal(1, Scenes.RoadMaterial.GetFloat("_TurnOnCurve"));
        Assert.Equal(-1, Scenes.RoadMaterial.GetVector("_UVOffset").x, 1);
    }

    [Fact]
    public void TheResumeBoxPausesCountsDownAndResumes()
    {
        Boot.StartLevel();
        GameUIManager.Instance.Show(UIBoxType.GameResumeBox);
        Assert.True(GameData.Instance.IsPause);
        float z = Player.position.z;

        // After 2 s the game is still paused and the player has not moved, so the countdown lasts
        // longer than 2 s. By 3 s it has ended, the box is closed and running has resumed.
        EngineLoop.Run(2);
        Assert.True(GameData.Instance.IsPause);
        Assert.Equal(z, Player.position.z);

        EngineLoop.Run(1);
        Assert.False(GameData.Instance.IsPause);
        Assert.False(GameResumeBox.Instance.gameObject.activeSelf);
        Assert.True(Player.position.z > z);
    }

    [Fact]
    public void HPRunningOutStopsThePlayerTheCameraAndTheShadows()
    {
        Boot.StartLevel();
        // Subtracting MaxPlayerHP empties HP whatever its current value, so the player is dead
        // within the next second.
        GameData.Instance.AddPlayerHP(-GameData.Instance.MaxPlayerHP);
        float z = Player.position.z;
        EngineLoop.Run(1);

        Assert.True(GameData.Instance.IsDead);
        Assert.Equal(z, Player.position.z);
        Assert.False(Player.GetComponent<ShadowController>().shadow.activeSelf);
        Assert.False(PlayerCamera.Instance.isRunning);
    }

    [Fact]
    public void WhileJumpingTheCameraKeepsTheTakeOffHeightAndEasesToTheLaneOffset()
    {
        Boot.StartLevel(true);
        // An upward drag of 80 px starts a jump. By 0.3 s the player is more than 1 up, yet the
        // camera stays at playerY, the take-off height.
        SteerDemo.Drag(0, 80);
        EngineLoop.Run(0.3f);
        Assert.True(PlayerController.Instance.GetJumpHight() > 1);

        Transform cam = PlayerCamera.Instance.transform;
        Assert.Equal(PlayerController.Instance.playerY, cam.position.y, 2);
        // The camera sits 0.6 from the player towards the middle of the road.
        Assert.Equal(Player.position.x + 0.6f, cam.position.x, 2);
    }

    [Fact]
    public void ChangeFogIgnoresTheEnvironmentItIsIn()
    {
        Boot.StartLevel();
        // After 4 s the player is still in the first section, so asking for JiaoWai again must
        // leave the red fog in place.
        EngineLoop.Run(4);
        RenderSettings.fogColor = Color.red;
        FogController.Instance.ChangeFog(EnvironmentType.JiaoWai);
        EngineLoop.Run(1);
        Assert.Equal(Color.red.r, RenderSettings.fogColor.r);
    }

    [Fact]
    public void ChangeCurveIsIgnoredDuringABossFightAndInTiaoZhanMode()
    {
        Boot.StartLevel();
        EngineLoop.Run(4);
        BossManager.Instance.IsAttackingBoss = true;
        GameMaterialsController.Instance.ChangeCurve(RoadType.SingleLaneRoad);
        EngineLoop.Run(4);
        Assert.Equal(1, Scenes.RoadMaterial.GetFloat("_TurnOnCurve"));

        BossManager.Instance.IsAttackingBoss = false;
        // gameMode is a private string field, so it is set through reflection to the TiaoZhan
        // name.
        typeof(PlayerData).GetField("gameMode", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(PlayerData.Instance, PlayerData.GameMode.TiaoZhan.ToString());
        GameMaterialsController.Instance.ChangeCurve(RoadType.SingleLaneRoad);
        EngineLoop.Run(4);
        Assert.Equal(1, Scenes.RoadMaterial.GetFloat("_TurnOnCurve"));
    }
}
