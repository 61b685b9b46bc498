/// <summary>
/// A fruit slot's type and how many of it were collected this run.
/// </summary>
public struct FruitStruct
{
    public PlayerData.ItemType itemType;
    public int itemCount;
}
