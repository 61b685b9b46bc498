// The host's part: the obstacles, monsters, the egg and the firecracker on the track.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    public static readonly List<MonsterBase> Monsters = new List<MonsterBase>();

    /// <summary>A monster as its prefab holds it: a model with the animator and a shadow.</summary>
    public static T MakeMonster<T>(int id, ItemType type, Vector3 pos, float reach = 0, Action<T> build = null) where T : MonsterBase
    {
        T made = MakeItem<T>(id, type, pos, reach, monster =>
        {
            Make<Animator>("Model", monster.transform).gameObject.AddComponent<MonsterAnimatorManager>();
            monster.shadow = Make("Shadow", monster.transform);
            if (build != null) build(monster);
        });
        Monsters.Add(made);
        return made;
    }

    /// <summary>Places the item in the section it stands in, as the section generator does.</summary>
    public static T InSection<T>(T item) where T : ItemBase
    {
        item.belongSection = Sections[(int)(item.transform.position.z / 100)];
        item.belongSection.itemList.Add(item.transform);
        return item;
    }

    static partial void BuildObstacles(SpawnPool itemPool)
    {
        Monsters.Clear();
        AddPrefab(itemPool, "NormalFireCrackerFlyAttackProp", typeof(NormalFireCrackerFlyAttackProp));
        AddPrefab(itemPool, "FX_daodan02_hg", typeof(ParticleSystem));
        AddPrefab(itemPool, "FX_daodan03_hg", typeof(ParticleSystem));
        for (int i = 1; i <= 5; i++) AddPrefab(itemPool, RewardData.Instance.GetIconName(i), typeof(DropFruit));
        Trigger<ItemTypeCheck>("ItemTypeCheck", PlayerController.Instance.transform, new Vector3(8, 4, 1)).transform.localPosition = new Vector3(0, 0, -3);

        float left = -1.7f, right = 1.7f, y = 0.5f;
        MakeItem<ObstacleBase>(11, ItemType.CommonObstacle, new Vector3(right, y, 510));
        MakeItem<ObstacleBase>(12, ItemType.JumpObstacle, new Vector3(0, y, 520));
        MakeItem<ObstacleBase>(15, ItemType.CarObstacle, new Vector3(0, y, 525));
        MakeItem<ObstacleBase>(16, ItemType.MovingCar, new Vector3(left, y, 528));
        MakeItem<ObstacleBase>(14, ItemType.LadderObstacle, new Vector3(left, y, 532));
        MakeMonster<HaMaObs>(21, ItemType.HaMaJing, new Vector3(right, y, 545), 10);
        MakeItem<NormalFireCrackerProp>(30, ItemType.Prop, new Vector3(right, y, 555)).forwardLen = 30;
        MakeMonster<MeiNvObs>(24, ItemType.CommonObstacle, new Vector3(0, y, 583), 10);
        MakeMonster<HeiChiHeiObs>(23, ItemType.HeiChiHei, new Vector3(right, 2, 586), 10);
        MakeMonster<BianFuObs>(22, ItemType.BianFuJing, new Vector3(right, 3, 592), 10);
        InSection(MakeMonster<AngryEggObs>(27, ItemType.CommonObstacle, new Vector3(right, y, 598), 0,
            egg => egg.modelObj = Make("Chick", egg.transform)));
        InSection(MakeMonster<LeftHaMaObs>(26, ItemType.HaMaJing, new Vector3(left - 4.1f, y, 615)));
        MakeMonster<EYuObs>(25, ItemType.CommonObstacle, new Vector3(left, y, 640), 10);
        MakeItem<LoveProp>(4, ItemType.Prop, new Vector3(right, y, 660)).isCanBeAbsorb = false;
    }
}
