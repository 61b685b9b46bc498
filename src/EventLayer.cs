/// <summary>Which input layer receives touches.</summary>
public enum EventLayer
{
    Nothing,
    UI,
    Guide,
}
