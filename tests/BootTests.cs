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
        Boot.StartFresh();
        EngineLoop.Run(2);

        Assert.False(LoadingPage.Instance.gameObject.activeSelf);
        Assert.True(MainInterfaceControl.Instance.gameObject.activeSelf);
        Assert.Equal(UIBoxType.MainInterface, UIManager.Instance.curBoxType);
        Assert.Equal(AudioManger.MusicName.UIBackground.ToString(), AudioManger.Instance.curMusic);
    }
}
