using UnityEngine;

/// <summary>
/// Story dialog box. Each Show...Dialog call shows it; when the player closes it (Back), it hides
/// and calls back with the seconds it was shown.
/// </summary>
public class DialogBox : UIBoxBase
{
    public delegate void DialogEndEventHandler(float alldialogshowTime);

    public static DialogBox Instance;

    /// <summary>
    /// Middle dialogs still to come in this run, set by the scene. Each ShowMiddlDialog uses one.
    /// </summary>
    public int GameMiddleDialogCount;

    DialogEndEventHandler endHandler;
    float showTime;

    public override void Init()
    {
        Instance = this;
    }

    /// <summary>Dialog at the start of a menu guide.</summary>
    public void ShowUIBeginDialog(DialogEndEventHandler handler)
    {
        StartDialog(handler);
    }

    /// <summary>Dialog in the middle of a menu guide.</summary>
    public void ShowUIMiddleDialog(DialogEndEventHandler handler)
    {
        StartDialog(handler);
    }

    /// <summary>Dialog at the end of a menu guide.</summary>
    public void ShowUIEndDialog(DialogEndEventHandler handler)
    {
        StartDialog(handler);
    }

    /// <summary>Dialog during a run; uses up one of GameMiddleDialogCount.</summary>
    public void ShowMiddlDialog(DialogEndEventHandler handler)
    {
        if (GameMiddleDialogCount > 0)
        {
            GameMiddleDialogCount--;
        }
        StartDialog(handler);
    }

    void StartDialog(DialogEndEventHandler handler)
    {
        gameObject.SetActive(true);
        endHandler = handler;
        showTime = 0f;
    }

    void Update()
    {
        showTime += Time.deltaTime;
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

    /// <summary>The player closes the dialog: it hides, then the callback gets the time shown.</summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        DialogEndEventHandler handler = endHandler;
        endHandler = null;
        Hide();
        if (handler != null)
        {
            handler(showTime);
        }
    }
}
