/*
 * Counts the obstacles that enter this trigger, by item type, in the shared GameData statistics,
 * but only for items whose isHurtPlayer flag is false.
 */
using UnityEngine;
using PathologicalGames;

public class ItemTypeCheck : MonoBehaviour
{
    private SpawnPool itemPool;
    private ItemBase item;

    void Start()
    {
        // The pool is looked up by the name "ItemPool" only when the field is still unset.
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            item = col.transform.parent.GetComponent<ItemBase>();
            // An item flagged as hurting the player is not counted.
            if (!item.isHurtPlayer)
            {
                CalculateItemCount(item.itemType);
            }
        }
    }

    private void CalculateItemCount(ItemType type)
    {
        switch (type)
        {
            case ItemType.JumpObstacle: //平地跳
                GameData.Instance.JumpObstacleCount++;
                break;
            case ItemType.RollObstacle: //横扫
                GameData.Instance.RollObstacleCount++;
                break;
            // The counter names do not match the type names here: LadderObstacle adds to
            // BusObstacleCount, and TruckObstacle adds to TuoBusObstacleCount.
            case ItemType.LadderObstacle: //刷卡机
                GameData.Instance.BusObstacleCount++;
                break;
            case ItemType.TruckObstacle: //卡车
                GameData.Instance.TuoBusObstacleCount++;
                break;
            // Both car types fall through to a single shared JumpCarCount.
            case ItemType.CarObstacle://小汽车
            case ItemType.MovingCar://地铁轨道移动车辆
                GameData.Instance.JumpCarCount++;
                break;
            case ItemType.RollStone://滚石
                GameData.Instance.DodgeRollStoneCount++;
                break;
            case ItemType.PortraitStone://竖石
                GameData.Instance.DodgePortraitstoneCount++;
                break;
            // Any type not listed above leaves every counter unchanged.
            default:
                break;
        }
    }
}
