/// <summary>The scenes that LoadingPage loads, by their scene names.</summary>
public enum SceneStyle
{
    UIScene,
    GameScene,
}
