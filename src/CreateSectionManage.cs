using UnityEngine;
using PathologicalGames;

/// <summary>
/// Lays road sections ahead of the player. After a boss dies, its reward section: the section
/// prefab bossAwardSectionName from ItemPool, bossAwardDistance ahead, whose items (UnSeeProp
/// placeholders) turn into props as the dead boss drifts over them.
/// </summary>
public class CreateSectionManage : MonoBehaviour
{
    public static CreateSectionManage Instance;
    public string bossAwardSectionName = "PropSectionInBossModel";
    public float bossAwardDistance = 100;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>The reward section placed after a boss dies.</summary>
    public void CreatePropSectionInBossModel()
    {
        Vector3 dir = PlayerController.Instance.GetPlayerDir();
        Transform section = PoolManager.Pools["ItemPool"].Spawn(bossAwardSectionName);
        section.position = PlayerTurnController.Instance.GetPlayerCenterPos() + dir * bossAwardDistance;
        section.forward = dir;
        RoadSection road = section.GetComponent<RoadSection>();
        road.itemList.Clear();
        foreach (Transform child in section)
        {
            // Only the placeholders: the props they turned into last time stay as they are.
            UnSeeProp item = child.GetComponent<UnSeeProp>();
            if (item == null) continue;
            child.gameObject.SetActive(true);
            item.belongSection = road;
            road.itemList.Add(child);
            item.Init();
            item.SetData(item.id);
        }
    }
}
