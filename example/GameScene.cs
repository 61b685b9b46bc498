// The host's part: the game scene's objects, as the engine builds them from the scene file.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    public const int GroundLayer = 10;

    /// <summary>The track: each section prefab's environment and road type, 100 units each. Props lie in
    /// 0-400, what the steering dodges in 400-500, obstacles and monsters in 500-700, the in-run extras in 700-800, the boss fight after.</summary>
    public static readonly (EnvironmentType environment, RoadType road)[] Track =
    {
        (EnvironmentType.JiaoWai, RoadType.StraightRoad),
        (EnvironmentType.JiaoWai, RoadType.StraightRoad),
        (EnvironmentType.SenLin, RoadType.SingleLaneRoad),
        (EnvironmentType.RongYan, RoadType.LeftRightTurnRoad),
        (EnvironmentType.ShanDong, RoadType.BridgeRoad),
        (EnvironmentType.ShanDong, RoadType.StraightRoad),
        (EnvironmentType.SenLin, RoadType.StraightRoad),
        (EnvironmentType.JiaoWai, RoadType.StraightRoad),
        (EnvironmentType.RongYan, RoadType.StraightRoad),
        (EnvironmentType.RongYan, RoadType.StraightRoad),
        (EnvironmentType.RongYan, RoadType.StraightRoad),
    };

    /// <summary>What the section prefabs hold beside their road: each item as its prefab holds it, at its place on the track.</summary>
    static readonly List<(Vector3, Func<GameObject>)> Layout = new List<(Vector3, Func<GameObject>)>();

    public static Material RoadMaterial;

    // What each part of the game adds to the scene, in a file of its own.
    static partial void BuildPickups(SpawnPool itemPool);
    static partial void BuildObstacles(SpawnPool itemPool);
    static partial void BuildBossFight(SpawnPool itemPool);
    static partial void BuildExtras(SpawnPool itemPool, Transform gameUI);
    static partial void BuildGameGuides(Transform gameUI);
    static partial void BuildRunEnd();

    public static void BuildGameScene()
    {
        SpawnPool itemPool = PoolManager.Pools.Create("ItemPool");

        GameObject controller = Make("GameController");
        controller.AddComponent<DropItemManager>();
        controller.AddComponent<GameController>();
        controller.AddComponent<FogController>();
        RoadMaterial = new Material();
        controller.AddComponent<GameMaterialsController>().materialList.Add(RoadMaterial);

        Make<Camera>("UICamera");
        PlayerCamera rig = Make<PlayerCamera>("PlayerCamera");
        Camera main = Make<Camera>("MainCamera", rig.transform);
        main.tag = "MainCamera";
        main.transform.localPosition = new Vector3(0, 3, -6);
        main.gameObject.AddComponent<CameraFollow>();

        BuildPlayer();

        Layout.Clear();
        CreateSectionManage track = controller.AddComponent<CreateSectionManage>();
        for (int i = 0; i < Track.Length; i++)
        {
            int index = i;
            track.sectionNames.Add("Section" + i);
            itemPool.AddPrefab("Section" + i, () => BuildSection(index));
        }

        Transform gameUI = BuildGameUI();
        BuildPickups(itemPool);
        BuildObstacles(itemPool);
        BuildBossFight(itemPool);
        BuildExtras(itemPool, gameUI);
        BuildGameGuides(gameUI);
        BuildRunEnd();
        gameUI.gameObject.SetActive(true);
    }

    /// <summary>Section prefab i: its road's types, the trigger that the player enters, the ground, and
    /// the items of the layout that lie in it.</summary>
    static GameObject BuildSection(int i)
    {
        RoadSection section = Make<RoadSection>("Section" + i, null, false);
        section.environmentType = Track[i].environment;
        section.roadType = Track[i].road;
        BoxCollider box = section.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 0, 50);
        box.size = new Vector3(10, 6, 99);
        BoxCollider ground = Make<BoxCollider>("Ground", section.transform);
        ground.gameObject.layer = GroundLayer;
        ground.center = new Vector3(0, -0.5f, 50);
        ground.size = new Vector3(20, 1, 100);
        foreach (var (pos, make) in Layout)
        {
            if ((int)(pos.z / 100) != i) continue;
            Transform item = make().transform;
            item.SetParent(section.transform, false);
            item.localPosition = pos - new Vector3(0, 0, 100 * i);
        }
        return section.gameObject;
    }

    /// <summary>Puts what make builds (an item as its prefab holds it) at pos on the track, into the
    /// section prefab that covers pos; set fills in what that section prefab holds for it.</summary>
    public static void Put<T>(Vector3 pos, Func<GameObject> make, Action<T> set = null) where T : ItemBase
    {
        Layout.Add((pos, () =>
        {
            GameObject go = make();
            if (set != null) set(go.GetComponent<T>());
            return go;
        }));
    }

    public static void Put<T>(int id, ItemType type, Vector3 pos, float reach = 0, Action<T> build = null) where T : ItemBase
    {
        Put<T>(pos, () => ItemPrefab(id, type, reach, build).gameObject);
    }

    static void BuildPlayer()
    {
        GameObject player = Make("Player", null, false);
        player.tag = "Player";
        player.transform.position = new Vector3(0, 0.5f, 0);
        player.AddComponent<BoxCollider>().isTrigger = true;
        player.AddComponent<PlayerController>();
        player.AddComponent<PlayerTurnController>();
        ShadowController shadows = player.AddComponent<ShadowController>();
        shadows.shadow = Make<MeshRenderer>("Shadow", player.transform).gameObject;
        shadows.petShadow = Make("PetShadow", player.transform);
        Make<MeshRenderer>("PetShadowMesh", shadows.petShadow.transform);
        player.SetActive(true);
    }

    /// <summary>The game's UI, left inactive so that boxes added to it are known when it wakes.</summary>
    static Transform BuildGameUI()
    {
        GameObject ui = Make("GameUIManager", null, false);
        BlackBGControl black = Make<BlackBGControl>("BlackBG", ui.transform);
        black.blackSprite = Make<tk2dSprite>("BlackSprite", black.transform);
        black.blackSprite.gameObject.AddComponent<MeshRenderer>();
        PlayerUI hud = Make<PlayerUI>(UIBoxType.GamePlayerUI.ToString(), ui.transform, false);
        hud.bossModelButton = Make("BossModelButton", hud.transform);
        hud.bossNameHint = Make("BossNameHint", hud.transform, false);
        PlayerInfo info = Make<PlayerInfo>("PlayerInfo", hud.transform, false);
        info.mustKillHandGuide = Make("MustKillHandGuide", info.transform, false).transform;
        Make("Hand", info.mustKillHandGuide);
        Fill(info);
        info.FruitCountArr = new FruitCount[5];
        for (int i = 0; i < 5; i++) info.FruitCountArr[i] = Fill(Make<FruitCount>("Fruit" + i, info.transform, false));
        info.gameObject.SetActive(true);
        // The pause button sends its click (PauseBtOnClick) to the HUD.
        Make("PauseButton", hud.transform);
        Make<GamePauseBox>(UIBoxType.GamePauseBox.ToString(), ui.transform, false);
        GameResumeBox resume = Make<GameResumeBox>(UIBoxType.GameResumeBox.ToString(), ui.transform, false);
        resume.NumberText = Make<tk2dSprite>("Number", resume.transform, false);
        Fill(Make<ScoreBox>(UIBoxType.ScoreBox.ToString(), ui.transform, false));
        ui.AddComponent<GameUIManager>().blackBGControl = black;
        return ui.transform;
    }
}
