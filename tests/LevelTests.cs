/*
 * Drives level choice, game mode, pausing and the flying-saucer space section through the handlers
 * of the menu and game boxes. It checks both what the profile saves and how the run behaves. The
 * Click helper here sends to a given box and always advances half a second. Saved() drops the
 * PlayerData singleton so the next read reloads the profile, which makes its assertions check
 * stored values. How far the run has gone is measured by the player's z position.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LevelTests
{
    static GameData Data { get { return GameData.Instance; } }
    /// <summary>
    /// This is the forward coordinate of the run. Tests compare it before and after a wait to tell
    /// a moving run from a held one.
    /// </summary>
    static float Z { get { return PlayerController.Instance.transform.position.z; } }

    static void Click(Component box, string handler, object arg = null)
    {
        // The optional argument reaches the handler, for example a level number or a game mode.
        box.SendMessage(handler, arg);
        EngineLoop.Run(0.5f);
    }

    /// <summary>The profile as the next start reads it.</summary>
    static PlayerData Saved()
    {
        // Clearing the static instance field makes the next PlayerData.Instance read build the
        // profile again. Later code in the same test therefore works on the reloaded profile.
        typeof(SingletonBase<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return PlayerData.Instance;
    }

    /// <summary>A new profile at this challenge level, the level info box opened from the character
    /// select box and (back) left for the level select box.</summary>
    static void OpenLevels(int challengeLevel, bool back = true)
    {
        Boot.NewProfile();
        // Written before StartFresh, so the boxes open with this level as the highest unlocked
        // one.
        typeof(PlayerData).GetField("currentChallengeLevel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PlayerData.Instance, challengeLevel);
        Boot.StartFresh();
        EngineLoop.Run(2);
        Click(MainInterfaceControl.Instance, "EnterModelBtOnClick");
        // Starting from the character select box opens the level info box for the challenge level.
        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        // Back from the level info box leads to the level select box, as
        // BackLeadsFromTheLevelInfoBoxDownToTheMainInterface shows.
        if (back) Click(MoneyBox.Instance, "BackOnClick");
    }

    /// <summary>A level run up to the track's flying saucer.</summary>
    static void RideSaucer()
    {
        Boot.StartLevel();
        // The loop steps at most 6000 frames until the run reaches the saucer. The assertion fails
        // the test if it never does.
        for (int i = 0; i < 6000 && !Data.isSpaceGame; i++) EngineLoop.Step();
        Assert.True(Data.isSpaceGame);
    }

    [Fact]
    public void ALevelChosenInTheSelectBoxIsSavedAndPlayed()
    {
        OpenLevels(2);
        Click(LevelSelectBox.Instance, "LevelBtOnClick", 2);
        Assert.Equal(UIBoxType.LevelInfoBox, UIManager.Instance.curBoxType);
        // The choice is read from the reloaded profile, so it must have been saved, not just held
        // in memory.
        Assert.Equal(2, Saved().GetSelectedLevel());

        Click(LevelInfoBoxControl.Instance, "StartGameBtOnClick");
        EngineLoop.Run(2);
        // Level 2 runs with the GetScore mission.
        Assert.Equal(MissionCheckManager.CheckType.GetScore, Data.curMissionType);
    }

    [Fact]
    public void AModeChosenOnTheMainInterfaceIsSavedAndPlayed()
    {
        Boot.NewProfile();
        Boot.StartFresh();
        EngineLoop.Run(2);
        // The mode enum is the message argument. It is saved as its name, "WuJin", and that mode
        // runs without a mission.
        Click(MainInterfaceControl.Instance, "ModeBtOnClick", PlayerData.GameMode.WuJin);
        Assert.Equal(UIBoxType.CharacterSelectBox, UIManager.Instance.curBoxType);
        Assert.Equal("WuJin", Saved().GetGameMode());

        Click(CharacterSelectBox.Instance, "StartGameOnClick");
        Click(LevelInfoBoxControl.Instance, "StartGameBtOnClick");
        EngineLoop.Run(2);
        Assert.True(Data.IsWuJingMode);
        Assert.Equal(MissionCheckManager.CheckType.None, Data.curMissionType);
    }

    [Fact]
    public void ThePauseButtonPausesContinueCountsBackInAndHomeGoesToTheMenu()
    {
        Boot.StartLevel(true);
        Click(PlayerUI.Instance, "PauseBtOnClick");
        float z = Z;
        EngineLoop.Run(1);
        Assert.Equal(UIBoxType.GamePauseBox, GameUIManager.Instance.curBoxType);
        // While paused the player does not move.
        Assert.Equal(z, Z);

        Click(GamePauseBox.Instance, "ContinueBtOnClick");
        // Continue first opens the resume box. After 2.5 s the run is unpaused and moving again.
        Assert.Equal(UIBoxType.GameResumeBox, GameUIManager.Instance.curBoxType);
        EngineLoop.Run(2.5f);
        Assert.False(Data.IsPause);
        Assert.True(Z > z);

        Click(PlayerUI.Instance, "PauseBtOnClick");
        Click(GamePauseBox.Instance, "HomeBtOnClick");
        EngineLoop.Run(2);
        // This uses Unity's object-to-bool conversion: after Home, the menu scene's UIManager
        // exists again.
        Assert.True(UIManager.Instance);
        Assert.Equal(UIBoxType.LevelInfoBox, UIManager.Instance.curBoxType);
    }

    [Fact]
    public void TheSaucerHoldsTheGroundRunForTheSpaceTimeThenItGoesOn()
    {
        RideSaucer();
        float z = Z;
        // The ground run stays held until just before spaceTime.
        EngineLoop.Run(SpaceGameController.Instance.spaceTime - 0.1f);
        Assert.True(Data.isSpaceGame);
        Assert.Equal(z, Z);

        // By 0.1 s past spaceTime the space section has ended without leaving the game paused.
        EngineLoop.Run(0.2f);
        Assert.False(Data.isSpaceGame);
        Assert.False(Data.IsPause);
        EngineLoop.Run(0.5f);
        Assert.True(Z > z);
    }

    [Fact]
    public void TheLevelInfoBoxStartsTheLevelItWasGiven()
    {
        // Opened for the challenge level, 2; level 1 is selected.
        OpenLevels(2, false);
        Click(LevelInfoBoxControl.Instance, "StartGameBtOnClick");
        EngineLoop.Run(2);
        // Starting from the box opened for challenge level 2 stores 2 as the selected level.
        Assert.Equal(2, PlayerData.Instance.GetSelectedLevel());
        Assert.Equal(MissionCheckManager.CheckType.GetScore, Data.curMissionType);
    }

    [Fact]
    public void ALockedLevelIsShownLockedAndRefused()
    {
        OpenLevels(2);
        // With challenge level 2, the first two of the five levels are unlocked.
        Assert.Equal(new[] { false, false, true, true, true }, LevelSelectBox.Instance.levelLocks.Select(l => l.activeSelf));
        // A locked level opens no info box and leaves the selection at 1.
        Click(LevelSelectBox.Instance, "LevelBtOnClick", 3);
        Assert.False(LevelInfoBoxControl.Instance.gameObject.activeSelf);
        Assert.Equal(1, PlayerData.Instance.GetSelectedLevel());
    }

    [Fact]
    public void BackLeadsFromTheLevelInfoBoxDownToTheMainInterface()
    {
        OpenLevels(1);
        Assert.False(LevelInfoBoxControl.Instance.gameObject.activeSelf);
        Assert.True(LevelSelectBox.Instance.gameObject.activeSelf);
        Assert.Equal(UIBoxType.LevelSelectBox, UIManager.Instance.curBoxType);
        Click(MoneyBox.Instance, "BackOnClick");
        Assert.True(CharacterSelectBox.Instance.gameObject.activeSelf);
        Click(MoneyBox.Instance, "BackOnClick");
        Assert.True(MainInterfaceControl.Instance.gameObject.activeSelf);
        Assert.False(MoneyBox.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void APauseInSpaceModePausesTheSpaceRunAndResumesIt()
    {
        RideSaucer();
        Click(PlayerUI.Instance, "PauseBtOnClick");
        // Pausing during the saucer uses SpaceGameData's own pause flag. Its timer then holds, so
        // after a full spaceTime the space section is still running.
        Assert.True(SpaceGameData.Instance.IsPause);
        EngineLoop.Run(SpaceGameController.Instance.spaceTime);
        Assert.True(Data.isSpaceGame);

        Click(GamePauseBox.Instance, "ContinueBtOnClick");
        // Continue counts back in, and after 3 s the space run is live again. The section then
        // ends one full spaceTime later.
        EngineLoop.Run(3);
        Assert.False(SpaceGameData.Instance.IsPause);
        Assert.True(Data.isSpaceGame);
        EngineLoop.Run(SpaceGameController.Instance.spaceTime);
        Assert.False(Data.isSpaceGame);
        Assert.False(Data.IsPause);
    }
}
