// The host's part: the props on the track and what the player carries for them.
using System;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// An item as its prefab holds it, inactive: the script, an "Item"-tagged trigger child, and
    /// (reach above 0) a trigger reaching ahead that plays its animation; build adds the rest.
    /// </summary>
    public static T ItemPrefab<T>(int id, ItemType type, float reach = 0, Action<T> build = null) where T : ItemBase
    {
        // Made inactive, so the item's Awake does not run before its id, type and children are
        // set.
        GameObject go = Make(typeof(T).Name, null, false);
        T item = go.AddComponent<T>();
        item.id = id;
        item.itemType = type;
        BoxCollider hit = Make<BoxCollider>("Collider", go.transform);
        hit.tag = "Item";
        hit.isTrigger = true;
        if (reach > 0)
        {
            // The animation box is 1 by 1 by reach * 2, centred on the item. Reach 15 gives a box
            // 30 long.
            item.itemAnimCollider = Make<BoxCollider>("AnimCollider", go.transform);
            item.itemAnimCollider.isTrigger = true;
            ((BoxCollider)item.itemAnimCollider).size = new Vector3(1, 1, reach * 2);
        }
        // The model and animation parts are added only to props.
        if (item is PropBase prop)
        {
            // Only coins and leaves come to the magnet.
            prop.isCanBeAbsorb = item is CoinProp || item is LeafProp;
            // Every prop gets a Model child with an Animation component before build runs.
            prop.modelTran = Make("Model", go.transform).transform;
            prop.propAnim = prop.modelTran.gameObject.AddComponent<Animation>();
        }
        // build runs last and may overwrite any field set above.
        if (build != null) build(item);
        return item;
    }

    /// <summary>A pooled prefab: an object with these components, added while it is inactive.</summary>
    public static void AddPrefab(SpawnPool pool, string name, params Type[] components)
    {
        // Each call of the factory builds a fresh inactive object with the given components added
        // in order. The name serves as both the pool key and the object's name.
        pool.AddPrefab(name, () =>
        {
            GameObject go = Make(name, null, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        });
    }

    /// <summary>
    /// Makes the component on an inactive object and adds a trigger box of the given size, centred
    /// on it. Only then is the requested active state set.
    /// </summary>
    public static T Trigger<T>(string name, Transform parent, Vector3 size, bool active = true) where T : Component
    {
        T check = Make<T>(name, parent, false);
        BoxCollider box = check.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        check.gameObject.SetActive(active);
        return check;
    }

    static partial void BuildPickups(SpawnPool itemPool)
    {
        // Requires an object named GameController in the scene; GameObject.Find returns null when
        // none exists.
        GameObject controller = GameObject.Find("GameController");
        controller.AddComponent<ItemHelpManager>();
        controller.AddComponent<SceneParticleController>();
        controller.AddComponent<SpaceGameController>().spaceTime = 3;
        controller.AddComponent<SpaceGameData>();
        AddPrefab(itemPool, "FX_guaiwushouji02", typeof(ParticleSystem));
        // C# gives each foreach iteration its own label variable, so each factory builds the
        // DropItem for its own name.
        foreach (string label in new[] { "coin", "Score" })
            itemPool.AddPrefab(label, () => Fill(Make<DropItem>(label, null, false)).gameObject);

        Transform player = PlayerController.Instance.transform;
        PlayerController controls = PlayerController.Instance;
        // The magnet trigger is built inactive, 8 by 4 by 8. The controller keeps its object.
        controls.magnetCheck = Trigger<MagnetCheck>("MagnetCheck", player, new Vector3(8, 4, 8), false).gameObject;
        controls.protectShield = Make("ProtectShield", player, false);
        controls.petPS = Make<ParticleSystem>("PetParticle", player);
        Trigger<ItemDoubleCoinCheck>("ItemDoubleCoinCheck", player, new Vector3(4, 4, 10));
        Trigger<ItemDoubleScoreCheck>("ItemDoubleScoreCheck", player, new Vector3(4, 4, 10));
        PlayerParticleController particles = player.gameObject.AddComponent<PlayerParticleController>();
        // One object per PlayerParticleType, indexed by the value cast to int, which requires
        // those values to run from 0 without gaps.
        particles.particleArr = new GameObject[Enum.GetValues(typeof(PlayerParticleType)).Length];
        for (int i = 0; i < particles.particleArr.Length; i++)
            particles.particleArr[i] = Make<ParticleItem>(((PlayerParticleType)i).ToString(), player, false).gameObject;

        float right = 1.7f, y = 0.5f;
        // Three coins 2 apart in the middle lane, then three more in the right lane at z 50 to 54.
        foreach (float z in new[] { 20f, 22, 24 }) Put<CoinProp>(1, ItemType.Coin, new Vector3(0, y, z));
        Put<LeafProp>(2, ItemType.Score, new Vector3(0, y, 30));
        Put<MagnetProp>(3, ItemType.Prop, new Vector3(0, y, 40));
        foreach (float z in new[] { 50f, 52, 54 }) Put<CoinProp>(1, ItemType.Coin, new Vector3(right, y, z));
        // This leaf moves and has a 15 reach, giving a 30-long animation trigger.
        Put<LeafProp>(2, ItemType.Score, new Vector3(0, y, 65), 15, leaf => leaf.isMoving = true);
        Put<SpeedUpProp>(6, ItemType.Prop, new Vector3(0, y, 80));
        Put<ObstacleBase>(11, ItemType.CommonObstacle, new Vector3(0, y, 90));
        Put<LoveProp>(4, ItemType.Prop, new Vector3(0, y, 100));
        Put<ProtectShieldProp>(5, ItemType.Prop, new Vector3(0, y, 110));
        Put<SpringProp>(9, ItemType.Prop, new Vector3(0, y, 150));
        // The bed's target lies 40 ahead in the right lane, and its laneType is set to Right to
        // match.
        Put<SpringBedProp>(10, ItemType.Prop, new Vector3(0, y, 230), 0, bed =>
        {
            bed.targetPosition = Make("Target", bed.transform).transform;
            bed.targetPosition.localPosition = new Vector3(right, 0, 40);
            bed.laneType = LaneType.Right;
        });
        Put<SuperPowerProp>(7, ItemType.Prop, new Vector3(right, y, 300));
        // A second shield 10 after the super power. PickupDemo expects it to still be on the
        // track, refused while enlarged.
        Put<ProtectShieldProp>(5, ItemType.Prop, new Vector3(right, y, 310));
        Put<SpringProp>(9, ItemType.Prop, new Vector3(right, y, 330));
        // Picking this up starts space mode, which ends PickupDemo's loop and LevelDemo's first
        // uncapped wait.
        Put<SpaceProp>(8, ItemType.Prop, new Vector3(right, y, 390));
    }
}
