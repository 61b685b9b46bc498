/*
 * Marker collected when the player reaches a boss. It switches BossManager into attack mode, hides
 * the boss-mode button, stops must-kill and straightens the track materials. In XunBao mode it
 * shows the boss name hint, first pausing the game for a middle dialog when dialogs remain and the
 * selected level is the current challenge level.
 */
using UnityEngine;

public class BossEnterTipsProp :PropBase
{
    public override void Init()
    {
        base.Init();
        transform.GetChild(0).gameObject.SetActive(false);
    }
    public override void GetItem()
    {
        HideObj();
        BossManager.Instance.IsAttackingBoss = true;
        PlayerUI.Instance.HideBossModelButton();
        PlayerController.Instance.StopMustKill();
        GameMaterialsController.Instance.ChangeToStright();
        bool isLevelOpen = PlayerData.Instance.GetCurrentChallengeLevel() == PlayerData.Instance.GetSelectedLevel();
        if (PlayerData.Instance.GetGameMode() == PlayerData.GameMode.XunBao.ToString())
        {
            if (DialogBox.Instance.GameMiddleDialogCount != 0 && isLevelOpen)
            {
                GameData.Instance.IsPause = true;
                GameUIManager.Instance.Show(UIBoxType.DialogBox);
                DialogBox.Instance.ShowMiddlDialog(delegate (float alldialogshowTime)
                {
                    GameData.Instance.IsPause = false;
                    PlayerUI.Instance.ShowBossNameHint();
                });
            }
            else
            {
                PlayerUI.Instance.ShowBossNameHint();
            }
        }
    }
}
