// The host's part: the boss fight at the track's end (sections 8-10): the bosses, their attacks
// and items as pooled prefabs, the helper on the player, and the fight as the level lays it.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A pooled item as its prefab holds it: the script, its model first (the child that Init hides), then a trigger tagged tag.</summary>
    static Func<GameObject> AddBossItem<T>(SpawnPool pool, string name, int id, Vector3 size, string tag = "Item", Action<T> build = null) where T : ItemBase
    {
        Func<GameObject> make = () =>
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
        };
        pool.AddPrefab(name, make);
        return make;
    }

    /// <summary>A boss: its body's trigger (for "BossItem" props), the model with the animator whose clips
    /// send the events (trigger, method, delay), and the HP bar.</summary>
    static Func<GameObject> AddBoss<T>(SpawnPool pool, BossBase.BossType type, params (string, string, float)[] clipEvents) where T : BossBase
    {
        Func<GameObject> make = () =>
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
        };
        pool.AddPrefab(typeof(T).Name, make);
        return make;
    }

    static partial void BuildBossFight(SpawnPool itemPool)
    {
        Make<BossModelBulletManager>("HuLu", PlayerController.Instance.transform).transform.localPosition = new Vector3(0, 2, 0);

        Func<GameObject> scorpion = AddBoss<ScorpionBoss>(itemPool, BossBase.BossType.Scorpion, ("VeticalAttackAction", "VeticalAttackCall", 0.5f),
            ("FastVeticalAttackAction", "FastVeticalAttackCall", 0.3f), ("HorizontalAttackAction", "HorizontalAttackCall", 0.5f));
        AddBoss<AlligatorBoss>(itemPool, BossBase.BossType.Alligator, ("AttackAction", "AttackCall", 0.5f), ("FastAttackAction", "AttackCall", 0.3f));
        AddBoss<SnakeBoss>(itemPool, BossBase.BossType.Snake);

        Vector3 wide = new Vector3(6, 4, 1), one = Vector3.one;
        Func<GameObject> tips = AddBossItem<BossEnterTipsProp>(itemPool, "BossEnterTipsProp", 50, wide);
        Func<GameObject> attack = AddBossItem<BossAttackPoint>(itemPool, "BossAttackPoint", 51, wide);
        Func<GameObject> cracker = AddBossItem<FireCrackerFlyAttackProp>(itemPool, "FireCrackerFlyAttackProp", 52, one);
        Func<GameObject> stone = AddBossItem<UnseeBossObs>(itemPool, "UnseeBossObs", 53, wide, "BossItem");
        Func<GameObject> award = AddBossItem<UnSeeBossAwardProp>(itemPool, "UnSeeBossAwardProp", 54, one);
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

        // The fight as the level lays it, from z on: the tips that start it, the scorpion boss 80
        // ahead, its attack points, the firecrackers and a shield in the right lane, the stones the
        // boss raises and the rewards it drops as it passes.
        float z = 810, left = -1.7f, right = 1.7f, y = 0.5f;
        Put<ScorpionBoss>(new Vector3(0, 0, z + 80), scorpion);
        Put<BossEnterTipsProp>(new Vector3(0, y, z), tips);
        void PutAttack(BossAttackPoint.AttackType type, float dz, bool fast, params int[] lanes)
        {
            Put<BossAttackPoint>(new Vector3(0, y, z + dz), attack, point =>
            {
                point.attackType = type;
                point.isFastAction = fast;
                point.attackLane = new List<int>(lanes);
            });
        }
        PutAttack(BossAttackPoint.AttackType.AxeVertical, 20, false, -1, 0);
        PutAttack(BossAttackPoint.AttackType.AxeHorizontal, 45, false, -1, 1);
        PutAttack(BossAttackPoint.AttackType.AxeHorizontalAndVertical, 75, true, 1, -1);
        foreach (float dz in new[] { 30f, 60, 100 }) Put<FireCrackerFlyAttackProp>(new Vector3(right, y, z + dz), cracker);
        Put<ProtectShieldProp>(5, ItemType.Prop, new Vector3(right, y, z + 90));
        Put<UnseeBossObs>(new Vector3(left, y, z + 100), stone, obs => obs.obsType = UnseeBossObs.ObsType.LongStoneObs);
        Put<UnseeBossObs>(new Vector3(0, y, z + 130), stone, obs => obs.obsType = UnseeBossObs.ObsType.StoneObs);
        for (int i = 0; i < 4; i++)
        {
            UnSeeBossAwardProp.PropType type = i < 3 ? UnSeeBossAwardProp.PropType.CoinProp : UnSeeBossAwardProp.PropType.LeafProp;
            Put<UnSeeBossAwardProp>(new Vector3(right, y, z + 110 + 5 * i), award, prop => prop.propType = type);
        }
    }
}
