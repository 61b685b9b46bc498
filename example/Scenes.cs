// The host's part: builds each scene's objects as the engine would from its scene file.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        EngineLoop.RegisterScene(SceneStyle.UIScene.ToString(), BuildMenuScene);
        EngineLoop.RegisterScene(SceneStyle.GameScene.ToString(), BuildGameScene);
    }

    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        GameObject go = Make(name, parent, false);
        T component = go.AddComponent<T>();
        go.SetActive(active);
        return component;
    }

    /// <summary>The first scene: the loading page with its boot, and the menu's boxes.</summary>
    public static void BuildMenuScene()
    {
        if (LoadingPage.Instance == null)
        {
            LoadingPage page = Make<LoadingPage>("LoadingPage");
            page.progressRender = Make<MeshRenderer>("Progress", page.transform);
            page.circleFlower = Make<tk2dSprite>("CircleFlower", page.transform);
            page.wordTran = Make("Words", page.transform).transform;
            foreach (string letter in new[] { "L", "o", "a", "d" }) Make(letter, page.wordTran);
            Make<GameStart>("GameStart").loadingPage = page;
        }

        GameObject ui = Make("UIManager", null, false);
        BlackBGControl black = Make<BlackBGControl>("BlackBG", ui.transform);
        black.blackSprite = Make<tk2dSprite>("BlackSprite", black.transform);
        black.blackSprite.gameObject.AddComponent<MeshRenderer>();
        Make<MainInterfaceControl>(UIBoxType.MainInterface.ToString(), ui.transform, false);
        ui.AddComponent<UIManager>().blackBGControl = black;
        ui.SetActive(true);
    }
}
