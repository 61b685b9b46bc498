/// <summary>The three running lanes.</summary>
public enum LaneType
{
    Left,
    Center,
    Right,
}
