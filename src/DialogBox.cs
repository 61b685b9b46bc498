using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The story dialogs of the current level, read from Data/DialogData: UIBegin, UIMiddle and UIEnd
/// in the menu's guides, Middle1, Middle2... during the run. Each Show* shows the dialog's lines one
/// by one, each for its Time, then hides and calls its handler with the seconds shown.
/// </summary>
public class DialogBox : UIBoxBase
{
    public delegate void DialogEndEventHandler(float alldialogshowTime);

    public static DialogBox Instance;

    public tk2dSprite roleSprite;
    public EasyFontTextMesh dialogText;

    /// <summary>
    /// Middle dialogs of the level still to come in this run. Each ShowMiddlDialog uses one.
    /// </summary>
    public int GameMiddleDialogCount;

    static DataTable table = new DataTable("DialogData");
    /// <summary>The line ids of each dialog of the level, by dialog name.</summary>
    Dictionary<string, List<string>> dialogs = new Dictionary<string, List<string>>();
    int middleDialogCount;

    /// <summary>Reads the current level's dialogs and counts its middle ones.</summary>
    public override void Init()
    {
        Instance = this;
        dialogs.Clear();
        string level = PlayerData.Instance.GetCurrentChallengeLevel().ToString();
        foreach (string id in table.Ids)
        {
            if (table.GetString(id, "Level") != level) continue;
            string dialog = table.GetString(id, "Dialog");
            if (!dialogs.ContainsKey(dialog)) dialogs[dialog] = new List<string>();
            dialogs[dialog].Add(id);
        }
        middleDialogCount = 0;
        while (dialogs.ContainsKey("Middle" + (middleDialogCount + 1))) middleDialogCount++;
        GameMiddleDialogCount = middleDialogCount;
    }

    /// <summary>Dialog at the start of a menu guide.</summary>
    public void ShowUIBeginDialog(DialogEndEventHandler handler)
    {
        StartDialog("UIBegin", handler);
    }

    /// <summary>Dialog in the middle of a menu guide.</summary>
    public void ShowUIMiddleDialog(DialogEndEventHandler handler)
    {
        StartDialog("UIMiddle", handler);
    }

    /// <summary>Dialog at the end of a menu guide.</summary>
    public void ShowUIEndDialog(DialogEndEventHandler handler)
    {
        StartDialog("UIEnd", handler);
    }

    /// <summary>The next middle dialog of the run; uses up one of GameMiddleDialogCount.</summary>
    public void ShowMiddlDialog(DialogEndEventHandler handler)
    {
        string dialog = "Middle" + (middleDialogCount - GameMiddleDialogCount + 1);
        if (GameMiddleDialogCount > 0)
        {
            GameMiddleDialogCount--;
        }
        StartDialog(dialog, handler);
    }

    void StartDialog(string dialog, DialogEndEventHandler handler)
    {
        List<string> lines;
        if (!dialogs.TryGetValue(dialog, out lines)) lines = new List<string>();
        gameObject.SetActive(true);
        StartCoroutine(ShowLines(lines, handler));
    }

    IEnumerator ShowLines(List<string> lines, DialogEndEventHandler handler)
    {
        float alldialogshowTime = 0;
        foreach (string id in lines)
        {
            roleSprite.SetSprite(table.GetString(id, "Role"));
            dialogText.text = table.GetString(id, "Text");
            float time = table.GetFloat(int.Parse(id), "Time");
            yield return new WaitForSeconds(time);
            alldialogshowTime += time;
        }
        Hide();
        if (handler != null)
        {
            handler(alldialogshowTime);
        }
    }

    public override void Hide()
    {
        base.Hide();
        if (GlobalConst.SceneName == SceneStyle.GameScene)
        {
            GameUIManager.Instance.Hide(UIBoxType.DialogBox);
        }
        else
        {
            UIManager.Instance.Hide(UIBoxType.DialogBox);
        }
    }

    /// <summary>The back key does not cut a story dialog short.</summary>
    public override void Back()
    {
    }
}
