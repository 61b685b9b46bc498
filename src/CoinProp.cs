using UnityEngine;

/// <summary>
/// 铜钱. Adds its coins through PropBase and shows them in the batched coin label.
/// </summary>
public class CoinProp : PropBase
{
    public override void GetItem()
    {
        base.GetItem();
        HideObj();
        DropItemManager.Instance.DropCoin(addCoin);
    }
}
