// The host's part: the boss fight at the track's end (sections 8-10): the bosses, their attacks
// and items as pooled prefabs, the helper on the player, and the fight as the level lays it.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>Lays the boss fight when the player comes within a section of it, as the level's section generator does.</summary>
public class BossSectionLayer : MonoBehaviour
{
    void Update()
    {
        if (PlayerController.Instance.transform.position.z < Scenes.BossFightZ - 100) return;
        enabled = false;
        Scenes.LayBossFight(Scenes.BossFightZ);
    }
}

public static partial class Scenes
{
    public const float BossFightZ = 810;

    /// <summary>A pooled item as its prefab holds it: the script, its model first (the child that Init hides), then a trigger tagged tag.</summary>
    static void AddBossItem<T>(SpawnPool pool, string name, int id, Vector3 size, string tag = "Item", Action<T> build = null) where T : ItemBase
    {
        pool.AddPrefab(name, () =>
        {
            T item = Make<T>(name, null, false);
            item.id = id;
            item.itemType = item is PropBase ? ItemType.Prop : ItemType.CommonObstacle;
            if (item is PropBase prop) prop.isCanBeAbsorb = false;
            Make("Model", item.transform);
            BoxCollider box = Make<BoxCollider>("Collider", item.transform);
            box.tag = tag;
            box.isTrigger = true;
            box.size = size;
            if (build != null) build(item);
            return item.gameObject;
        });
    }

    /// <summary>A boss: its body's trigger (for "BossItem" props), the model with the animator whose clips
    /// send the events (trigger, method, delay), and the HP bar.</summary>
    static void AddBoss<T>(SpawnPool pool, BossBase.BossType type, params (string, string, float)[] clipEvents) where T : BossBase
    {
        pool.AddPrefab(typeof(T).Name, () =>
        {
            T boss = Make<T>(typeof(T).Name, null, false);
            boss.bossType = type;
            BoxCollider body = boss.gameObject.AddComponent<BoxCollider>();
            body.isTrigger = true;
            body.center = new Vector3(0, 2, 0);
            body.size = new Vector3(3, 4, 3);
            Animator animator = Make<Animator>("Model", boss.transform);
            animator.gameObject.AddComponent<BossAnimation>();
            foreach (var (trigger, method, delay) in clipEvents) animator.AddEvent(trigger, delay, method);
            boss.hpProgress = Make<ProgressBarNoMask>("HPBar", boss.transform);
            boss.hpProgress.barFront = Make("Front", boss.hpProgress.transform).transform;
            return boss.gameObject;
        });
    }

    /// <summary>Spawns a pooled item at pos, inits it and puts it in its section, as the section generator does.</summary>
    public static T Place<T>(string prefab, Vector3 pos) where T : ItemBase
    {
        Transform tran = PoolManager.Pools["ItemPool"].Spawn(prefab);
        tran.position = pos;
        T item = tran.GetComponent<T>();
        item.Init();
        item.SetData(item.id);
        return InSection(item);
    }

    /// <summary>An attack point: what the boss does when the player touches it, and in which lanes.</summary>
    public static BossAttackPoint PlaceAttack(BossAttackPoint.AttackType type, Vector3 pos, bool fast, params int[] lanes)
    {
        BossAttackPoint point = Place<BossAttackPoint>("BossAttackPoint", pos);
        point.attackType = type;
        point.isFastAction = fast;
        point.attackLane = new List<int>(lanes);
        return point;
    }

    static partial void BuildBossFight(SpawnPool itemPool)
    {
        GameObject controller = GameObject.Find("GameController");
        controller.AddComponent<CreateSectionManage>();
        controller.AddComponent<BossSectionLayer>();
        Make<BossModelBulletManager>("HuLu", PlayerController.Instance.transform).transform.localPosition = new Vector3(0, 2, 0);

        AddBoss<ScorpionBoss>(itemPool, BossBase.BossType.Scorpion, ("VeticalAttackAction", "VeticalAttackCall", 0.5f),
            ("FastVeticalAttackAction", "FastVeticalAttackCall", 0.3f), ("HorizontalAttackAction", "HorizontalAttackCall", 0.5f));
        AddBoss<AlligatorBoss>(itemPool, BossBase.BossType.Alligator, ("AttackAction", "AttackCall", 0.5f), ("FastAttackAction", "AttackCall", 0.3f));
        AddBoss<SnakeBoss>(itemPool, BossBase.BossType.Snake);

        Vector3 wide = new Vector3(6, 4, 1), one = Vector3.one;
        AddBossItem<BossEnterTipsProp>(itemPool, "BossEnterTipsProp", 50, wide);
        AddBossItem<BossAttackPoint>(itemPool, "BossAttackPoint", 51, wide);
        AddBossItem<FireCrackerFlyAttackProp>(itemPool, "FireCrackerFlyAttackProp", 52, one);
        AddBossItem<UnseeBossObs>(itemPool, "UnseeBossObs", 53, wide, "BossItem");
        AddBossItem<UnSeeBossAwardProp>(itemPool, "UnSeeBossAwardProp", 54, one);
        // A vertical blade stands in its lane from the ground up; the horizontal one sweeps all lanes low.
        AddBossItem<ScorpionAttack>(itemPool, "ScorpionAttackVetical", 0, new Vector3(0.8f, 6, 0.8f));
        AddBossItem<ScorpionAttack>(itemPool, "ScorpionAttackHorizontal", 0, new Vector3(6, 0.6f, 0.8f));
        foreach (string name in new[] { "Sword", "Stone", "Saw" }) AddBossItem<AlligatorBossAttack>(itemPool, name, 0, one);
        foreach (string name in Enum.GetNames(typeof(UnseeBossObs.ObsType)))
            AddBossItem<ObstacleBase>(itemPool, name, 0, name.Contains("Long") ? new Vector3(1, 2, 3) : one);
        AddPrefab(itemPool, "BossModelBullet", typeof(BossModelBullet));
        AddPrefab(itemPool, "FX_siwang01_hg", typeof(ParticleSystem));
        AddPrefab(itemPool, "FX_zhangaiwu01", typeof(ParticleSystem));

        // The reward section: coin and leaf placeholders in the three lanes, every 15 units.
        itemPool.AddPrefab("PropSectionInBossModel", () =>
        {
            RoadSection section = Make<RoadSection>("PropSectionInBossModel", null, false);
            for (int i = 0; i < 18; i++)
            {
                UnSeeProp prop = Make<UnSeeProp>("UnSeeProp", section.transform);
                prop.id = 55;
                prop.itemType = ItemType.Prop;
                prop.propType = i % 6 == 5 ? UnSeeProp.PropType.LeafProp : UnSeeProp.PropType.CoinProp;
                prop.transform.localPosition = new Vector3(1.7f * (i % 3 - 1), 0.5f, 15 * (i / 3));
                Make("Model", prop.transform);
            }
            return section.gameObject;
        });
    }

    /// <summary>
    /// The fight as the level holds it, from z on: the tips that start it, the scorpion boss 80
    /// ahead, its attack points, the firecrackers and a shield in the right lane, the stones the boss
    /// raises and the rewards it drops as it passes.
    /// </summary>
    public static ScorpionBoss LayBossFight(float z)
    {
        float left = -1.7f, right = 1.7f, y = 0.5f;
        ScorpionBoss boss = Place<ScorpionBoss>("ScorpionBoss", new Vector3(0, 0, z + 80));
        Place<BossEnterTipsProp>("BossEnterTipsProp", new Vector3(0, y, z));
        PlaceAttack(BossAttackPoint.AttackType.AxeVertical, new Vector3(0, y, z + 20), false, -1, 0);
        PlaceAttack(BossAttackPoint.AttackType.AxeHorizontal, new Vector3(0, y, z + 45), false, -1, 1);
        PlaceAttack(BossAttackPoint.AttackType.AxeHorizontalAndVertical, new Vector3(0, y, z + 75), true, 1, -1);
        foreach (float dz in new[] { 30f, 60, 100 }) Place<FireCrackerFlyAttackProp>("FireCrackerFlyAttackProp", new Vector3(right, y, z + dz));
        MakeItem<ProtectShieldProp>(5, ItemType.Prop, new Vector3(right, y, z + 90));
        Place<UnseeBossObs>("UnseeBossObs", new Vector3(left, y, z + 100)).obsType = UnseeBossObs.ObsType.LongStoneObs;
        Place<UnseeBossObs>("UnseeBossObs", new Vector3(0, y, z + 130)).obsType = UnseeBossObs.ObsType.StoneObs;
        for (int i = 0; i < 4; i++)
            Place<UnSeeBossAwardProp>("UnSeeBossAwardProp", new Vector3(right, y, z + 110 + 5 * i)).propType =
                i < 3 ? UnSeeBossAwardProp.PropType.CoinProp : UnSeeBossAwardProp.PropType.LeafProp;
        return boss;
    }
}
