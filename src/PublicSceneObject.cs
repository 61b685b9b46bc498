using System;
using UnityEngine;

/// <summary>
/// What lives across scenes: the device back key's handlers, and whether the back key is taken
/// now (off while a scene loads). While it is taken, the back key goes to the box on top.
/// </summary>
public class PublicSceneObject : MonoSingletonBase<PublicSceneObject>
{
    public bool IsReceiveAndroidBackKeyEvent;
    public event Action AndroidBackKeyEvent;

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
        ClearAndroidBackKeyEvent();
    }

    public void ClearAndroidBackKeyEvent()
    {
        AndroidBackKeyEvent = null;
    }

    void Update()
    {
        if (IsReceiveAndroidBackKeyEvent && Input.GetKeyDown(KeyCode.Escape))
        {
            (GlobalConst.SceneName == SceneStyle.UIScene ? UIManager.Instance : GameUIManager.Instance).Back();
        }
    }
}
