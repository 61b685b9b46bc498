using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scene's boxes: each child named after its UIBoxType holds that box. Each box is
/// initialised once; Show shows the box over the dimming backdrop, and Hide, called by the boxes
/// from their own Hide, places the backdrop behind the box now on top.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public BlackBGControl blackBGControl;
    [HideInInspector]
    public UIBoxType curBoxType;

    private Dictionary<UIBoxType, UIBoxBase> boxDic = new Dictionary<UIBoxType, UIBoxBase>();
    private List<UIBoxType> shownBoxes = new List<UIBoxType>();

    void Awake()
    {
        Instance = this;
        InitBoxes();
        GlobalConst.IsReady = true;
    }

    protected void InitBoxes()
    {
        blackBGControl.Init();
        foreach (Transform child in transform)
        {
            UIBoxType boxType;
            UIBoxBase box = child.GetComponent<UIBoxBase>();
            if (box != null && Enum.TryParse(child.name, out boxType))
            {
                boxDic[boxType] = box;
                box.Init();
            }
        }
        GlobalConst.IsUIReady = true;
    }

    public void Show(UIBoxType boxType)
    {
        UIBoxBase box;
        if (!boxDic.TryGetValue(boxType, out box))
        {
            Debug.LogWarning("No box " + boxType + " in this scene");
            return;
        }
        BlackBGControl.Instance.Show(boxType);
        shownBoxes.Remove(boxType);
        shownBoxes.Add(boxType);
        curBoxType = boxType;
        // Last, so that a box its Show opens (a guide) is on top.
        box.Show();
    }

    public void Hide(UIBoxType boxType)
    {
        shownBoxes.Remove(boxType);
        if (shownBoxes.Count > 0)
        {
            curBoxType = shownBoxes[shownBoxes.Count - 1];
            BlackBGControl.Instance.Show(curBoxType);
        }
    }

    /// <summary>The device's back key: the box on top goes back.</summary>
    public void Back()
    {
        boxDic[curBoxType].Back();
    }
}
