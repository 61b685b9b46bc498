/// <summary>Which way something moves across the lanes.</summary>
public enum MoveDirType
{
    Left,
    Right,
}
