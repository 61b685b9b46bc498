/// <summary>What happened to a gift offer, for the analytics log.</summary>
public enum GiftEventType
{
    Show,
    Click,
    Pay,
    Auto,
    Activate,
}
