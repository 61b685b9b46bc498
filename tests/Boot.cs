using System;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

/// <summary>Starts the program afresh: a new engine, the first scene built.</summary>
public static class Boot
{
    /// <summary>Forgets the saved profile, as on a new device.</summary>
    public static void NewProfile()
    {
        typeof(SingletonBase<PlayerData>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.DeleteAll();
    }

    public static void StartFresh()
    {
        EngineLoop.Reset();
        // A fixed seed, so that each test plays out the same: the selected pet's doubles among them.
        UnityEngine.Random.InitState(0);
        GlobalConst.SceneName = SceneStyle.UIScene;
        GlobalConst.ShowBoxType = UIBoxType.MainInterface;
        GlobalConst.IsReady = GlobalConst.IsUIReady = false;
        Scenes.Register();
        EngineLoop.LoadScene(SceneStyle.UIScene.ToString());
    }

    /// <summary>Boots, then starts the current level through the character select and level info boxes as a user does;
    /// offTrack drags the player to the left lane, away from the track's props; profile makes the
    /// profile it starts from.</summary>
    public static void StartLevel(bool offTrack = false, Action profile = null)
    {
        NewProfile();
        if (profile != null) profile();
        StartFresh();
        EngineLoop.Run(2);
        MainInterfaceControl.Instance.SendMessage("EnterModelBtOnClick");
        CharacterSelectBox.Instance.SendMessage("StartGameOnClick");
        LevelInfoBoxControl.Instance.SendMessage("StartGameBtOnClick");
        EngineLoop.Run(2);
        if (offTrack)
        {
            SteerDemo.Drag(-80, 0);
            EngineLoop.Run(0.25f);
        }
    }

    static int laid;

    /// <summary>Lays a section holding the items (built at their places on the track) through
    /// CreateSectionManage, as the track's sections are laid.</summary>
    public static RoadSection Lay(params ItemBase[] items)
    {
        string name = "Laid" + laid++;
        PoolManager.Pools["ItemPool"].AddPrefab(name, () =>
        {
            GameObject section = Scenes.Make(name);
            section.AddComponent<RoadSection>();
            foreach (ItemBase item in items) item.transform.SetParent(section.transform);
            return section;
        });
        return CreateSectionManage.Instance.CreateSection(name, Vector3.zero, Vector3.forward);
    }

    public static T MakeItem<T>(int id, ItemType type, Vector3 pos, float reach = 0, Action<T> build = null) where T : ItemBase
    {
        T item = Scenes.ItemPrefab(id, type, reach, build);
        item.transform.position = pos;
        Lay(item);
        return item;
    }

    public static T MakeMonster<T>(int id, ItemType type, Vector3 pos, float reach = 0, Action<T> build = null) where T : MonsterBase
    {
        return MakeItem<T>(id, type, pos, reach, monster =>
        {
            Scenes.MonsterParts(monster);
            if (build != null) build(monster);
        });
    }

    /// <summary>The pool's prefab, laid at pos.</summary>
    public static T Place<T>(string prefab, Vector3 pos) where T : ItemBase
    {
        T item = PoolManager.Pools["ItemPool"].Spawn(prefab).GetComponent<T>();
        item.transform.position = pos;
        Lay(item);
        return item;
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
}
