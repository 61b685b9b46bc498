using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Lays road sections ahead of the player: the level's track, the section prefabs named in
/// sectionNames (from ItemPool, in turn, over again when the list ends), end to end along this
/// object's forward from its position, while the run goes on. After a boss dies, its reward
/// section: the section prefab bossAwardSectionName, bossAwardDistance ahead, whose items
/// (UnSeeProp placeholders) turn into props as the dead boss drifts over them.
/// </summary>
public class CreateSectionManage : MonoBehaviour
{
    public static CreateSectionManage Instance;
    public List<string> sectionNames = new List<string>();
    public float sectionLength = 100;
    /// <summary>How far ahead of the player the track is laid.</summary>
    public float createDistance = 200;
    public string bossAwardSectionName = "PropSectionInBossModel";
    public float bossAwardDistance = 100;
    private int sectionCount;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (!GameData.Instance.isStartRun || sectionNames.Count == 0)
        {
            return;
        }
        Vector3 dir = transform.forward;
        while (Vector3.Dot(transform.position - PlayerController.Instance.transform.position, dir) + sectionLength * sectionCount < createDistance)
        {
            CreateSection(sectionNames[sectionCount % sectionNames.Count], transform.position + dir * sectionLength * sectionCount, dir);
            sectionCount++;
        }
    }

    /// <summary>The reward section placed after a boss dies.</summary>
    public void CreatePropSectionInBossModel()
    {
        Vector3 dir = PlayerController.Instance.GetPlayerDir();
        CreateSection(bossAwardSectionName, PlayerTurnController.Instance.GetPlayerCenterPos() + dir * bossAwardDistance, dir);
    }

    /// <summary>Spawns the section prefab at pos facing dir and wires the items it holds: each
    /// belongs to the section, is listed in it, and is set up from its id.</summary>
    public RoadSection CreateSection(string sectionName, Vector3 pos, Vector3 dir)
    {
        Transform section = PoolManager.Pools["ItemPool"].Spawn(sectionName);
        section.position = pos;
        section.forward = dir;
        RoadSection road = section.GetComponent<RoadSection>();
        road.itemList.Clear();
        foreach (Transform child in section)
        {
            ItemBase item = child.GetComponent<ItemBase>();
            if (item == null) continue;
            child.gameObject.SetActive(true);
            item.belongSection = road;
            road.itemList.Add(child);
            item.Init();
            item.SetData(item.id);
        }
        return road;
    }
}
