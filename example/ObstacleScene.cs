// The host's part: the obstacles, monsters, the egg and the firecracker on the track.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Every monster built through PutMonster, in build order. BuildObstacles clears it first, so
    /// each build starts it empty.
    /// </summary>
    public static readonly List<MonsterBase> Monsters = new List<MonsterBase>();
    /// <summary>
    /// Set by the first obstacle's callback: the common obstacle in the right lane at z 450.
    /// </summary>
    public static ObstacleBase ShieldedObstacle;

    /// <summary>What a monster's prefab holds beside an item's: a model with the animator, and a shadow.</summary>
    public static void MonsterParts(MonsterBase monster)
    {
        Make<Animator>("Model", monster.transform).gameObject.AddComponent<MonsterAnimatorManager>();
        monster.shadow = Make("Shadow", monster.transform);
    }

    /// <summary>A monster put on the track; the demo watches each one built.</summary>
    static void PutMonster<T>(int id, ItemType type, Vector3 pos, float reach = 0, Action<T> build = null) where T : MonsterBase
    {
        // Parts are added before the caller's build, so build can already reach the model and
        // shadow. The monster is listed only after build has run.
        Put<T>(id, type, pos, reach, monster =>
        {
            MonsterParts(monster);
            if (build != null) build(monster);
            Monsters.Add(monster);
        });
    }

    static partial void BuildObstacles(SpawnPool itemPool)
    {
        Monsters.Clear();
        AddPrefab(itemPool, "NormalFireCrackerFlyAttackProp", typeof(NormalFireCrackerFlyAttackProp));
        AddPrefab(itemPool, "FX_daodan02_hg", typeof(ParticleSystem));
        AddPrefab(itemPool, "FX_daodan03_hg", typeof(ParticleSystem));
        // One DropFruit prefab for each of ids 1 to 5, named by RewardData's icon name for that
        // id.
        for (int i = 1; i <= 5; i++) AddPrefab(itemPool, RewardData.Instance.GetIconName(i), typeof(DropFruit));
        // A trigger 8 wide, 4 high and 1 long, moved 3 behind the player's origin.
        Trigger<ItemTypeCheck>("ItemTypeCheck", PlayerController.Instance.transform, new Vector3(8, 4, 1)).transform.localPosition = new Vector3(0, 0, -3);

        // Lane x positions as in the other scenes; y 0.5 is the usual item height on this track.
        float left = -1.7f, right = 1.7f, y = 0.5f;
        Put<ObstacleBase>(11, ItemType.CommonObstacle, new Vector3(right, y, 450), 0, obstacle => ShieldedObstacle = obstacle);
        // What SteerDemo's drags dodge: an obstacle in its lane, one to jump over, a high one to roll under.
        Put<ObstacleBase>(11, ItemType.CommonObstacle, new Vector3(right, y, 468));
        Put<ObstacleBase>(12, ItemType.JumpObstacle, new Vector3(0, y, 472));
        Put<ObstacleBase>(13, ItemType.RollObstacle, new Vector3(0, 1.25f, 486));
        Put<ObstacleBase>(11, ItemType.CommonObstacle, new Vector3(right, y, 510));
        Put<ObstacleBase>(12, ItemType.JumpObstacle, new Vector3(0, y, 520));
        Put<ObstacleBase>(15, ItemType.CarObstacle, new Vector3(0, y, 525));
        Put<ObstacleBase>(16, ItemType.MovingCar, new Vector3(left, y, 528));
        Put<ObstacleBase>(14, ItemType.LadderObstacle, new Vector3(left, y, 532));
        // A reach of 10 gives a 20-long animation trigger centred on the monster, spanning 10
        // ahead and 10 behind.
        PutMonster<HaMaObs>(21, ItemType.HaMaJing, new Vector3(right, y, 545), 10);
        Put<NormalFireCrackerProp>(30, ItemType.Prop, new Vector3(right, y, 555), 0, cracker => cracker.forwardLen = 30);
        PutMonster<MeiNvObs>(24, ItemType.CommonObstacle, new Vector3(0, y, 583), 10);
        PutMonster<HaMaObs>(21, ItemType.HaMaJing, new Vector3(left, y, 584));
        PutMonster<HeiChiHeiObs>(23, ItemType.HeiChiHei, new Vector3(right, 2, 586), 10);
        PutMonster<BianFuObs>(22, ItemType.BianFuJing, new Vector3(right, 3, 592), 10);
        // The egg's model object is a Chick child, added after the shared model and shadow.
        PutMonster<AngryEggObs>(27, ItemType.CommonObstacle, new Vector3(right, y, 598), 0, egg => egg.modelObj = Make("Chick", egg.transform));
        // x = -1.7 - 4.1 = -5.8, off the track to the left of the left lane.
        PutMonster<LeftHaMaObs>(26, ItemType.HaMaJing, new Vector3(left - 4.1f, y, 615));
        PutMonster<EYuObs>(25, ItemType.CommonObstacle, new Vector3(left, y, 640), 10);
        Put<LoveProp>(4, ItemType.Prop, new Vector3(right, y, 660), 0, love => love.isCanBeAbsorb = false);
    }
}
