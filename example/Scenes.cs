// The host's part: builds each scene's objects as the engine would from its scene file.
using System.Reflection;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Binds each builder to its SceneStyle's ToString name, so renaming an enum value changes the
    /// scene name it answers to.
    /// </summary>
    public static void Register()
    {
        EngineLoop.RegisterScene(SceneStyle.UIScene.ToString(), BuildMenuScene);
        EngineLoop.RegisterScene(SceneStyle.GameScene.ToString(), BuildGameScene);
    }

    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        // With worldPositionStays false, the new object keeps its default local position, rotation
        // and scale under the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        // The object is activated only after the component is on it, so activation meets a
        // finished object. With active false it stays off for the caller to finish.
        GameObject go = Make(name, parent, false);
        T component = go.AddComponent<T>();
        go.SetActive(active);
        return component;
    }

    /// <summary>Links each unset object field of the component to a new child named after it, as the scene file does.</summary>
    public static T Fill<T>(T c) where T : Component
    {
        // Reads typeof(T), not c.GetType(), so only public instance fields of T and its bases are
        // seen. Fields already set, and fields of other types such as arrays or numbers, are left
        // alone.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null) continue;
            // Each child is named exactly after its field. For example, a ModelInfo's Transform
            // field hpFront becomes a child "hpFront", which BuildMenuBoxes then fills with HP0 to
            // HP4.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, c.transform));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Make(f.Name, c.transform).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Make(f.Name, c.transform).AddComponent(f.FieldType));
        }
        return c;
    }

    // What the gift boxes and the guides add to the menu, each in a file of its own.
    static partial void BuildGiftBoxes(Transform ui);
    /// <summary>
    /// If no other part implements one of these, C# drops the call, and the menu is built without
    /// it.
    /// </summary>
    static partial void BuildMenuGuides(Transform ui);

    /// <summary>The first scene: the loading page with its boot, and the menu's boxes.</summary>
    public static void BuildMenuScene()
    {
        // Built only while no LoadingPage exists, so loading this scene again reuses the first
        // page and adds no second GameStart.
        if (LoadingPage.Instance == null)
        {
            LoadingPage page = Make<LoadingPage>("LoadingPage");
            page.progressRender = Make<MeshRenderer>("Progress", page.transform);
            page.circleFlower = Make<tk2dSprite>("CircleFlower", page.transform);
            page.wordTran = Make("Words", page.transform).transform;
            foreach (string letter in new[] { "L", "o", "a", "d" }) Make(letter, page.wordTran);
            Make<GameStart>("GameStart").loadingPage = page;
        }

        // The root stays inactive while the boxes are added and is activated once at the end,
        // after UIManager has its blackBGControl.
        GameObject ui = Make("UIManager", null, false);
        BlackBGControl black = Make<BlackBGControl>("BlackBG", ui.transform);
        black.blackSprite = Make<tk2dSprite>("BlackSprite", black.transform);
        black.blackSprite.gameObject.AddComponent<MeshRenderer>();
        Make<MainInterfaceControl>(UIBoxType.MainInterface.ToString(), ui.transform, false);
        BuildMenuBoxes(ui.transform);
        BuildGiftBoxes(ui.transform);
        BuildMenuGuides(ui.transform);
        ui.AddComponent<UIManager>().blackBGControl = black;
        ui.SetActive(true);
    }

    /// <summary>The character and pet boxes, their 3D models in the "ModelPool" pool and the actor camera.</summary>
    static void BuildMenuBoxes(Transform ui)
    {
        SpawnPool models = PoolManager.Pools.Create("ModelPool");
        for (int i = 1; i <= 5; i++)
        {
            // prefab is declared inside the loop, so each lambda keeps its own name; the third
            // factory makes an inactive "Pet3".
            string prefab = "Pet" + i;
            models.AddPrefab(prefab, () => { GameObject pet = Make(prefab, null, false); pet.AddComponent<Animator>(); pet.AddComponent<PetAnimatorManager>(); return pet; });
        }

        // Stays inactive while the cameras, the SceneBGCamera child and the show fields are set,
        // and is activated only afterwards.
        ActorCameraController actor = Make<ActorCameraController>("ActorCamera", null, false);
        actor.gameObject.AddComponent<Camera>();
        actor.gameObject.AddComponent<tk2dCamera>();
        Make<tk2dCamera>("SceneBGCamera", actor.transform);
        Fill(actor);
        actor.showModelPos = new Vector3(0, 1.5f, -6); actor.showModelField = 40; actor.showModelBGCField = 50;
        actor.showPetPos = new Vector3(3, 1, -4); actor.showPetRotate = new Vector3(0, -20, 0); actor.showPetField = 30;
        actor.showPetBGCPos = new Vector3(0, 0, 2); actor.showPetBGCField = 45;
        actor.gameObject.SetActive(true);

        DailyMissionControllor daily = Make<DailyMissionControllor>("DailyMission", ui);
        daily.countTexts = new[] { Make<EasyFontTextMesh>("KillBoss", daily.transform), Make<EasyFontTextMesh>("UpgradePet", daily.transform) };

        Make<MoneyBox>(UIBoxType.MoneyBox.ToString(), ui, false);
        // Fill runs before modelInfos is set and never fills arrays, so the three cards are made
        // here by hand.
        CharacterSelectBox select = Fill(Make<CharacterSelectBox>(UIBoxType.CharacterSelectBox.ToString(), ui, false));
        select.modelInfos = new ModelInfo[3];
        for (int i = 0; i < 3; i++)
        {
            select.modelInfos[i] = Fill(Make<ModelInfo>("Card" + (i + 1), select.transform));
            for (int hp = 0; hp < 5; hp++) Make("HP" + hp, select.modelInfos[i].hpFront);
        }
        Make<CharacterDetailBox>(UIBoxType.CharacterDetailBox.ToString(), ui, false);
        PetBox pets = Fill(Make<PetBox>(UIBoxType.PetBox.ToString(), ui, false));
        // pagePoint already exists here because Fill gave that component field a child of its own.
        pets.pagePoint.points = new tk2dSprite[5];
        for (int i = 0; i < 5; i++) pets.pagePoint.points[i] = Make<tk2dSprite>("Point" + i, pets.pagePoint.transform);
        OneKeyToFullPetControllor fullPet = Fill(Make<OneKeyToFullPetControllor>(UIBoxType.OneKeyFullPetLevelBox.ToString(), ui, false));
        fullPet.tranGiftItemArr = new[] { Make("GiftItem", fullPet.transform).transform };
        Fill(Make<GiftBox>(UIBoxType.GiftBox.ToString(), ui, false));
        Make<LevelInfoBoxControl>(UIBoxType.LevelInfoBox.ToString(), ui, false);
        // One button a level of LevelData, each with its lock.
        LevelSelectBox levels = Make<LevelSelectBox>(UIBoxType.LevelSelectBox.ToString(), ui, false);
        levels.levelLocks = new GameObject[5];
        // Level1 to Level5 each get one child Lock, made inactive; levelLocks[0] is Level1's lock.
        for (int i = 0; i < 5; i++) levels.levelLocks[i] = Make("Lock", Make("Level" + (i + 1), levels.transform).transform, false);
    }
}
