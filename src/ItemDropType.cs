/// <summary>The labels that DropItemManager.PlaceItem puts on the UI, by their prefab names.</summary>
public enum ItemDropType
{
    coin,
    Score,
}
