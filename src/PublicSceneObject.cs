using System;

/// <summary>
/// What lives across scenes: the device back key's handlers, and whether the back key is taken
/// now (off while a scene loads).
/// </summary>
public class PublicSceneObject : SingletonBase<PublicSceneObject>
{
    public bool IsReceiveAndroidBackKeyEvent;
    public event Action AndroidBackKeyEvent;

    public void Init()
    {
        ClearAndroidBackKeyEvent();
    }

    public void ClearAndroidBackKeyEvent()
    {
        AndroidBackKeyEvent = null;
    }
}
