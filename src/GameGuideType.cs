/// <summary>The prompts of the in-game new-player guide.</summary>
public enum GameGuideType
{
    Null,
    Jump,
    Roll,
    Left,
    Right,
}
