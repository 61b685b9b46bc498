/// <summary>The player's current action or form.</summary>
public enum PlayerState
{
    Null,
    Normal,
    Jump,
    Roll,
    Cliff,
    Enlarge,
}
