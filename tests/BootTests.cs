using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The engine stand-in is static, so the tests that run scenes share one collection.</summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

[Collection("Engine")]
public class BootTests
{
    [Fact]
    public void BootReachesTheMainInterfaceWithTheMenuMusic()
    {
        Boot.NewProfile();
        Boot.StartFresh();
        EngineLoop.Run(2);

        Assert.False(LoadingPage.Instance.gameObject.activeSelf);
        Assert.True(MainInterfaceControl.Instance.gameObject.activeSelf);
        // On level 1 the start-game guide points at the main interface's start button.
        Assert.Equal(UIBoxType.GameGuideBox, UIManager.Instance.curBoxType);
        Assert.True(GameGuideBox.Instance.MainInterfaceStartGameGuideGO.activeSelf);
        Assert.Equal(AudioManger.MusicName.UIBackground.ToString(), AudioManger.Instance.curMusic);
    }

    [Fact]
    public void TheProfileSavedOnASceneChangeIsReadBackOnTheNextStart()
    {
        Boot.NewProfile();
        Boot.StartFresh();
        EngineLoop.Run(2);
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 1234);
        PlayerData.Instance.UpdateModelState(202);
        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.LevelInfoGuide);
        LevelInfoBoxControl.Instance.SendMessage("StartGameBtOnClick");

        // A new start of the program: the profile comes from what was saved.
        typeof(SingletonBase<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Equal(1234, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(new[] { 101, 202, 300 }, PlayerData.Instance.GetModelState());
        Assert.False(PlayerData.Instance.GetUIGuideState(UIGuideType.LevelInfoGuide));
        Assert.True(PlayerData.Instance.GetUIGuideState(UIGuideType.BackGuide));
    }
}
