/*
 * Drives player steering through SteerDemo.Drag, where x is a sideways drag and y an up or down
 * drag in pixels, and checks lanes, jumps, rolls, the new-player guide and per-level jump or roll
 * missions. The lanes sit at x -1.7, 0 and 1.7, and the player starts in the left one. Every test
 * advances the engine with EngineLoop.Run and reads PlayerController and GameData.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SteerTests
{
    static PlayerController Player { get { return PlayerController.Instance; } }
    static GameData Data { get { return GameData.Instance; } }

    /// <summary>
    /// Keeps the player's current x and puts the item dz ahead at an explicit height, 0.5 by
    /// default.
    /// </summary>
    static Vector3 Ahead(float dz, float y = 0.5f)
    {
        return new Vector3(Player.transform.position.x, y, Player.transform.position.z + dz);
    }

    [Fact]
    public void DragsChangeLaneOverTimeJumpOverAndRollUnderObstacles()
    {
        Boot.StartLevel(true);
        Assert.Equal(LaneType.Left, Player.laneType);
        Assert.Equal(-1.7f, Player.transform.position.x, 3);

        // The jump obstacle is 6 ahead and the roll obstacle 20 ahead at height 1.25. The jump
        // clears the first, and the later roll passes under the second, so HP stays at 100 and
        // each counter reaches 1.
        Boot.MakeItem<ObstacleBase>(12, ItemType.JumpObstacle, Ahead(6));
        Boot.MakeItem<ObstacleBase>(13, ItemType.RollObstacle, Ahead(20, 1.25f));
        SteerDemo.Drag(0, 80);
        EngineLoop.Run(0.1f);
        Assert.Equal(PlayerState.Jump, Data.CurPlayerState);
        Assert.True(Data.isJump && Player.GetJumpHight() > 0);
        EngineLoop.Run(0.6f);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
        Assert.False(Data.isJump);
        Assert.Equal(0, Player.GetJumpHight());
        // A roll takes effect at once, with no engine step, and is over within 0.7 s.
        SteerDemo.Drag(0, -80);
        Assert.Equal(PlayerState.Roll, Data.CurPlayerState);
        EngineLoop.Run(0.7f);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
        Assert.Equal(100, Data.CurPlayerHP);
        Assert.Equal(1, Data.JumpObstacleCount);
        Assert.Equal(1, Data.RollObstacleCount);

        // The lane changes immediately, but the position eases over. At 0.1 s x is between -1.5
        // and -0.2, and by 0.3 s it has reached 0.
        SteerDemo.Drag(80, 0);
        Assert.Equal(LaneType.Center, Player.laneType);
        EngineLoop.Run(0.1f);
        Assert.InRange(Player.transform.position.x, -1.5f, -0.2f);
        EngineLoop.Run(0.2f);
        Assert.Equal(0, Player.transform.position.x, 3);
    }

    [Fact]
    public void TheGuidesPromptGoesWhenItsMoveIsMadeAndTheBackKeyWorksAgain()
    {
        Boot.StartLevel(true);
        GameObject prompt = GameGuideBox.Instance.NewPlayerGuideGO;
        // A jump obstacle 2 ahead brings up the guide prompt and turns off the Android back key
        // until the shown move is made.
        Boot.MakeItem<ObstacleBase>(12, ItemType.JumpObstacle, Ahead(2, 1.7f));
        EngineLoop.Run(0.2f);
        Assert.True(prompt.activeSelf);
        Assert.False(PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent);
        // A roll is not the jump it shows.
        SteerDemo.Drag(0, -80);
        EngineLoop.Run(0.7f);
        Assert.True(prompt.activeSelf);
        SteerDemo.Drag(0, 80);
        Assert.False(prompt.activeSelf || GameGuideBox.Instance.gameObject.activeSelf);

        // Pauses through the UI's button handler. An Escape key press must then close the pause
        // box within 0.5 s.
        PlayerUI.Instance.SendMessage("PauseBtOnClick");
        Input.keysDown.Add(KeyCode.Escape);
        EngineLoop.Run(0.5f);
        Assert.False(GamePauseBox.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void NoLanePastTheOuterOnes()
    {
        Boot.StartLevel(true);
        // Dragging left from the left lane changes nothing. Three right drags stop at the right
        // lane, x 1.7.
        SteerDemo.Drag(-80, 0);
        EngineLoop.Run(0.3f);
        Assert.Equal(LaneType.Left, Player.laneType);
        Assert.Equal(-1.7f, Player.transform.position.x, 3);
        for (int i = 0; i < 3; i++) SteerDemo.Drag(80, 0);
        EngineLoop.Run(0.6f);
        Assert.Equal(LaneType.Right, Player.laneType);
        Assert.Equal(1.7f, Player.transform.position.x, 3);
    }

    [Fact]
    public void DragsOf30PxOrLessDoNothing()
    {
        Boot.StartLevel(true);
        // Drags of exactly 30 px in all four directions are ignored, so the threshold is strictly
        // greater than 30.
        foreach (Vector2 d in new[] { new Vector2(30, 0), new Vector2(-30, 0), new Vector2(0, 30), new Vector2(0, -30) }) SteerDemo.Drag(d.x, d.y);
        EngineLoop.Run(0.1f);
        Assert.Equal(LaneType.Left, Player.laneType);
        Assert.Equal(-1.7f, Player.transform.position.x, 3);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
        Assert.Equal(0, Player.GetJumpHight());
    }

    [Fact]
    public void DragsDoNothingWhilePausedOrDead()
    {
        Boot.StartLevel(true);
        GameUIManager.Instance.Show(UIBoxType.GameResumeBox);
        SteerDemo.Drag(80, 0);
        SteerDemo.Drag(0, 80);
        Assert.Equal(LaneType.Left, Player.laneType);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);

        // The resume countdown is over by 3.5 s. Draining HP then makes further drags ignored as
        // well.
        EngineLoop.Run(3.5f);
        Assert.False(Data.IsPause);
        Data.AddPlayerHP(-Data.MaxPlayerHP);
        SteerDemo.Drag(0, -80);
        SteerDemo.Drag(80, 0);
        Assert.Equal(LaneType.Left, Player.laneType);
        Assert.Equal(PlayerState.Normal, Data.CurPlayerState);
    }

    /// <summary>
    /// currentChallengeLevel is private, so it is set through reflection. It is passed as a
    /// callback to StartLevel, and the level's mission type is already set when StartLevel returns.
    /// </summary>
    static void OpenLevel(int level)
    {
        typeof(PlayerData).GetField("currentChallengeLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(PlayerData.Instance, level);
    }

    [Fact]
    public void EachJumpAndRollCountsForTheLevelsJumpOrRollMission()
    {
        Boot.StartLevel(true, () => OpenLevel(4));
        Assert.Equal(MissionCheckManager.CheckType.Jump, Data.curMissionType);
        // The first jump lands within 0.7 s, so the second drag starts a new jump and the mission
        // counter reads 2.
        SteerDemo.Drag(0, 80);
        EngineLoop.Run(0.7f);
        SteerDemo.Drag(0, 80);
        Assert.Equal("2", MissionState.Instance.stateText.text);

        Boot.StartLevel(true, () => OpenLevel(5));
        Assert.Equal(MissionCheckManager.CheckType.Roll, Data.curMissionType);
        // On level 5 the mission counts rolls, and a single roll shows 1 at once.
        SteerDemo.Drag(0, -80);
        Assert.Equal("1", MissionState.Instance.stateText.text);
    }
}
