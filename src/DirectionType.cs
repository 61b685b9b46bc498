/// <summary>The corner that a guide hand points from.</summary>
public enum DirectionType
{
    LeftUp,
    LeftDown,
    RightUp,
    RightDown,
}
