/*
 * Drives the tutorial overlay, where each guide step is a mask object plus a highlighted button.
 * Show(UIGuideType) opens the box through UIManager in the UI scene or GameUIManager elsewhere,
 * turns on that step's mask and starts a looping hand pointer beside the button. Hide(UIGuideType)
 * kills every tween tagged "HandQuence" and turns the mask off again. Each click handler hides its
 * own step, clears its guide flag in PlayerData where needed and forwards the click to the real
 * screen; several then chain into the next step once DialogBox finishes a dialog. Speech bubbles
 * use BubbleTran, which the step animations also show and hide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

///新手引導按鈕的脚本，掛在每個場景中新手引導的按鈕提示物體上
public class GameGuideBox : UIBoxBase
{
    /// <summary>
    /// Assigned only in Init, so it stays null until Init has run, and a later Init overwrites it.
    /// </summary>
    public static GameGuideBox Instance;

    //新手引導界面按鈕
    public GameObject goLevelInfoGuideBtn;
    public GameObject goMainInterfaceUpgradeGuideBtn;
    public GameObject goMainInterfaceStartGameGuideBtn;
    public GameObject goCharaterDetailGuideBtn;
    public GameObject goGameRebornGuideBtn;
    public GameObject goGameEndingScoreNextGuideBtn;
    public GameObject goGameEndingScoreCloseGuideBtn;
    public GameObject goGamePlayerUIAttackGuideBtn;
    public GameObject goGamePlayerUIJumpGuideBtn;
    public GameObject goLeftRoleGuideBtn;
    public GameObject goUIShowTextBtn;
    public GameObject ModelBoxGuideBtn;
    public GameObject BackGuideBtn;
    public GameObject MainInterfacePetUpgradeGuideBtn;
    public GameObject PetDetailUpgradeGuideBtn;

    //新手引導界面遮罩
    public GameObject LevelInfoGuideGO;
    public GameObject MainInterfaceUpgradeGuideGO;
    public GameObject MainInterfaceStartGameGuideGO;
    public GameObject CharaterDetailGuideGO;
    public GameObject GameRebornGuideGO;
    public GameObject GameEndingScoreNextGuideGO;
    public GameObject GameEndingScoreCloseGuideGO;
    public GameObject GamePlayerUIAttackGuideGO;
    public GameObject GamePlayerUIJumpGuideGO;
    public GameObject LeftRoleGuideGO;
    /// <summary>
    /// The single pointer shared by all steps. It is repositioned on every ShowHandAnim and hidden
    /// at the start of ShowAnim.
    /// </summary>
    public GameObject HandGO;
    public GameObject GamePlayerUIShowTextGuideGO;
    public GameObject ModelBoxGuideGO;
    public GameObject BackGuideGO;
    public GameObject MainInterfacePetUpgradeGuideGO;
    public GameObject PetDetailUpgradeGuideGO;
    public GameObject NewPlayerGuideGO;

    //遊戲過程中的提示氣泡
    public Transform BubbleTran;
    public EasyFontTextMesh TipText;
    public EasyFontTextMesh RebornText;
    public EasyFontTextMesh MainInterfaceUpgradeCountText;
    public EasyFontTextMesh CharaterDetailUpgradeCountText;

    UIGuideType guideType;

    /// <summary>
    /// Set by ShowAnim only for the two GamePlayerUI types and read by MoveAnim. iconPos keeps the
    /// icon's resting position while it is moved to the centre and slid back.
    /// </summary>
    Transform iconTran;
    Vector3 iconPos;

    //手背景圖片的位置以及角度
    Vector3 LeftUpHandPos = new Vector3(-40, 35, 0);
    Vector3 RightUpHandPos = new Vector3(40, 35, 0);
    Vector3 LeftDownHandPos = new Vector3(-50, -10, 0);
    Vector3 RightDownHandPos = new Vector3(50, -10, 0);
    Vector3 LeftUpHandRotation = new Vector3(0, 0, 270);
    Vector3 RightUpHandRotation = new Vector3(0, 0, 90);
    Vector3 LeftDownHandRotation = new Vector3(0, 0, 330);
    Vector3 RightDownHandRotation = new Vector3(0, 0, 30);
    Vector3 LeftUpMovePos = new Vector3(-60, 55, 0);
    Vector3 RightUpMovePos = new Vector3(60, 55, 0);
    Vector3 LeftDownMovePos = new Vector3(-70, -30, 0);
    Vector3 RightDownMovePos = new Vector3(70, -30, 0);

    /// <summary>
    /// Fills the cost labels on two guide buttons from config data: the upgrade for model id 102 in
    /// ModelData and pet id 101 in PetData. Each button needs children named "UpgradeType"
    /// (tk2dSprite) and "UpgradeCount" (EasyFontTextMesh), otherwise FindChild returns null and
    /// GetComponent throws.
    /// </summary>
    public override void Init()
    {
        Instance = this;
        transform.localPosition = GlobalConst.ShowPos;
        tk2dSprite type = goCharaterDetailGuideBtn.transform.FindChild("UpgradeType").GetComponent<tk2dSprite>();
        EasyFontTextMesh count = goCharaterDetailGuideBtn.transform.FindChild("UpgradeCount").GetComponent<EasyFontTextMesh>();
        string typeString = string.Empty;

        // Only an exact "Coin" shows the coin icon; any other cost type shows the jewel icon.
        if (ModelData.Instance.GetUpgradeType(102).CompareTo("Coin") == 0)
        {
            typeString = "coin_icon";
        }
        else
        {
            typeString = "jewel_icon";
        }
        type.SetSprite(typeString);
        count.text = ModelData.Instance.GetUpgradeCount(102).ToString();

        tk2dSprite type2 = PetDetailUpgradeGuideBtn.transform.FindChild("UpgradeType").GetComponent<tk2dSprite>();
        EasyFontTextMesh count2 = PetDetailUpgradeGuideBtn.transform.FindChild("UpgradeCount").GetComponent<EasyFontTextMesh>();
        // Same coin-or-jewel choice as above, keyed by the pet's cost type.
        string costType = PetData.Instance.GetCostType(101);
        string typeString2 = string.Empty;
        if (costType.CompareTo("Coin") == 0)
        {
            typeString2 = "coin_icon";
        }
        else
        {
            typeString2 = "jewel_icon";
        }
        type2.SetSprite(typeString2);
        count2.text = PetData.Instance.GetCostCount(101).ToString();
    }

    /// <summary>
    /// 設置主界面升級提示中升級類型的值
    /// </summary>
    public void SetUpgradeCount()
    {
    }

    /// <summary>
    ///顯示角色講話新手引導提示 參數說明：提示ID
    /// </summary>
    public void ShowBubbleTipByID(int id)
    {
        // Only ids 1 to 5, 7 and 14 play a voice line; any other id shows the text silently.
        switch (id)
        {
            case 1:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.GuideFirstGame);
                break;
            case 2:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.GuideFirstLevelUp);
                break;
            case 3:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.GuideSecondGame);
                break;
            case 4:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.GuidePet);
                break;
            case 5:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.GuideTry);
                break;
            case 7:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.WuGongJing);
                break;
            case 14:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.WuGongJing1);
                break;
        }

        // Text, position, x scale and role sprite all come from GuideTextData under the same id.
        string guideText = GuideTextData.Instance.GetText(id);
        Vector3 guidePosition = GuideTextData.Instance.GetPosition(id);
        float guideXScale = GuideTextData.Instance.GetXScale(id);
        string roleImage = GuideTextData.Instance.GetRoleImage(id);

        ShowBubbleTip(guideText, guidePosition, guideXScale, roleImage);
    }

    ///<summary>
    ///顯示角色講話新手引導提示 參數說明：字符串，顯示位置，XScale(選填)
    /// </summary>
    public void ShowBubbleTip(string tipStr, Vector3 showPos, float XScale = 1, string roleImage = null)
    {
        // The bubble is activated here, so a tip can be shown even after Hide or MoveAnim
        // deactivated it.
        BubbleTran.gameObject.SetActive(true);
        TipText.text = tipStr;

        BubbleTran.localPosition = showPos;
        TipText.transform.localScale = new Vector3(XScale, 1, 1);
        // A null roleImage keeps whatever sprite the bubble showed last. Only the first tk2dSprite
        // found under the bubble is changed.
        if (roleImage != null)
        {
            BubbleTran.GetComponentInChildren<tk2dSprite>().SetSprite(roleImage);
        }

        // The bubble grows linearly from zero to (XScale,1,1) in 0.3 s, so an XScale of -1 ends
        // mirrored.
        BubbleTran.localScale = Vector3.zero;
        BubbleTran.DOScale(new Vector3(XScale, 1, 1), 0.3f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// 顯示提示遮罩，參數說明：UIGuideType類型為新手引導遮罩類型
    /// </summary>
    public void ShowAnim(UIGuideType guideType)
    {
        // The box is opened through the manager that matches the current scene, as in Show and
        // Hide.
        if (GlobalConst.SceneName == SceneStyle.UIScene)
        {
            UIManager.Instance.Show(UIBoxType.GameGuideBox);
        }
        else
        {
            GameUIManager.Instance.Show(UIBoxType.GameGuideBox);
        }

        // Hidden here because the hand may still sit where an earlier step left it. MoveAnim shows
        // it again only for the right-hand guide.
        HandGO.SetActive(false);

        // Only the two GamePlayerUI types set iconTran. For any other type, iconTran keeps
        // whatever an earlier call set, and MoveAnim moves that transform.
        switch (guideType)
        {
            case UIGuideType.GamePlayerUILeftGuide:
                GamePlayerUIAttackGuideGO.SetActive(true);
                iconTran = goGamePlayerUIAttackGuideBtn.transform;
                break;
            case UIGuideType.GamePlayerUIRightGuide:
                GamePlayerUIJumpGuideGO.SetActive(true);
                iconTran = goGamePlayerUIJumpGuideBtn.transform;
                break;
        }

        StartCoroutine(MoveAnim(guideType));
    }

    /// <summary>
    /// 按鈕【LeftUp,RightUp,LeftDown,RightDown】顯示提示手的動畫
    /// </summary>
    private void ShowHandAnim(DirectionType directionType, Transform targetTran)
    {
        // Pulses the target button and loops the hand between its start and move offsets. The
        // button pulse is a separate tween on the button's own transform, tagged with the
        // sequence's id.
        HandGO.SetActive(true);

        PlayerBreath(targetTran.gameObject);

        // With int.MaxValue loops and Yoyo, each cycle plays the 0.5 s move out and then the same
        // move back.
        Sequence sequence = DOTween.Sequence().SetLoops(int.MaxValue, LoopType.Yoyo).SetId("HandQuence");

        switch (directionType)
        {
            case DirectionType.LeftUp:
                // Example: with the button at (100,0), the hand starts at (60,35) and swings to
                // (40,55). Both left-side cases flip the hand with an x scale of -1.
                HandGO.transform.localPosition = targetTran.localPosition + LeftUpHandPos;
                HandGO.transform.eulerAngles = LeftUpHandRotation;
                HandGO.transform.localScale = new Vector3(-1, 1, 1);
                sequence.Append(HandGO.transform.DOLocalMove(targetTran.localPosition + LeftUpMovePos, 0.5f));
                break;
            case DirectionType.RightUp:
                HandGO.transform.localPosition = targetTran.localPosition + RightUpHandPos;
                HandGO.transform.eulerAngles = RightUpHandRotation;
                HandGO.transform.localScale = Vector3.one;
                sequence.Append(HandGO.transform.DOLocalMove(targetTran.localPosition + RightUpMovePos, 0.5f));
                break;
            case DirectionType.LeftDown:
                HandGO.transform.localPosition = targetTran.localPosition + LeftDownHandPos;
                HandGO.transform.eulerAngles = LeftDownHandRotation;
                HandGO.transform.localScale = new Vector3(-1, 1, 1);
                sequence.Append(HandGO.transform.DOLocalMove(targetTran.localPosition + LeftDownMovePos, 0.5f));
                break;
            case DirectionType.RightDown:
                HandGO.transform.localPosition = targetTran.localPosition + RightDownHandPos;
                HandGO.transform.eulerAngles = RightDownHandRotation;
                HandGO.transform.localScale = Vector3.one;
                sequence.Append(HandGO.transform.DOLocalMove(targetTran.localPosition + RightDownMovePos, 0.5f));
                break;
        }

        sequence.Play();
    }

    /// <summary>
    /// 左右按鈕顯示提示動畫
    /// </summary>
    private IEnumerator MoveAnim(UIGuideType guideType)
    {
        // Saves the icon's resting place, snaps it to the centre of its parent and disables its
        // collider so it cannot be pressed mid-slide.
        iconPos = iconTran.localPosition;
        iconTran.localPosition = Vector3.zero;
        iconTran.GetComponent<BoxCollider>().enabled = false;
        BubbleTran.gameObject.SetActive(false);

        // Waits 0.5 s, slides for 0.5 s, then waits another 0.5 s. Because the second wait matches
        // the tween length, the collider and bubble come back just as the slide ends, about 1 s
        // after the start.
        yield return new WaitForSeconds(0.5f);

        iconTran.DOLocalMove(iconPos, 0.5f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.5f);

        iconTran.GetComponent<BoxCollider>().enabled = true;
        BubbleTran.gameObject.SetActive(true);

        // Only the right-hand guide adds a pointer, and that pointer comes from the lower left.
        switch (guideType)
        {
            case UIGuideType.GamePlayerUILeftGuide:
                break;
            case UIGuideType.GamePlayerUIRightGuide:
                ShowHandAnim(DirectionType.LeftDown, iconTran);
                break;
        }
    }

    /// <summary>
    /// 手機端返回原生按鈕時回調
    /// </summary>
    public override void Back()
    {

    }

    /// <summary>
    /// 隱藏界面
    /// </summary>
    public override void Hide()
    {
        // Closes through the scene's manager only. The back-key flag, masks and tweens are reset
        // by Hide(UIGuideType).
        if (GlobalConst.SceneName == SceneStyle.UIScene)
        {
            UIManager.Instance.Hide(UIBoxType.GameGuideBox);
        }
        else
        {
            GameUIManager.Instance.Hide(UIBoxType.GameGuideBox);
        }
    }

    /// <summary>
    /// 重寫顯示新手引導界面方法，人爲的給予顯示
    /// </summary>
    public override void Show()
    {
        // Android back-key handling stays off while the guide shows. It is turned back on only in
        // Hide(UIGuideType), not in Hide().
        PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent = false;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 顯示提示遮罩，參數說明：UIGuideType類型為新手引導遮罩類型
    /// </summary>
    public void Show(UIGuideType guideType, GameGuideType gameGuideType = GameGuideType.Null)
    {
        if (GlobalConst.SceneName == SceneStyle.UIScene)
        {
            UIManager.Instance.Show(UIBoxType.GameGuideBox);
        }
        else
        {
            GameUIManager.Instance.Show(UIBoxType.GameGuideBox);
        }
        // Sends an analytics event made of the step name and the current challenge level, for
        // example "LevelInfoGuide max_level3".
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Guide, new string[] { "UIGuide", guideType.ToString() + " max_level" + PlayerData.Instance.GetCurrentChallengeLevel() });

        // Most cases turn on their mask and point the hand at their button. The two GamePlayerUI
        // cases only turn on the mask, because ShowAnim supplies their entrance animation.
        // NewPlayerGuide hands gameGuideType to its own component. Any other type only opens the
        // box and sends the event.
        switch (guideType)
        {
            case UIGuideType.LevelInfoGuide:
                LevelInfoGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.RightDown, goLevelInfoGuideBtn.transform);
                break;
            case UIGuideType.MainInterfaceUpgradeGuide:
                SetUpgradeCount();
                this.MainInterfaceUpgradeGuideGO.SetActive(true);
                this.ShowHandAnim(DirectionType.RightDown, this.goMainInterfaceUpgradeGuideBtn.transform);
                break;
            case UIGuideType.MainInterfaceStartGameGuide:
                MainInterfaceStartGameGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.RightDown, goMainInterfaceStartGameGuideBtn.transform);
                break;
            case UIGuideType.CharaterDetailGuide:
                SetUpgradeCount();
                this.CharaterDetailGuideGO.SetActive(true);
                this.ShowHandAnim(DirectionType.RightDown, this.goCharaterDetailGuideBtn.transform);
                break;
            case UIGuideType.GameRebornGuide:
                GameRebornGuideGO.SetActive(true);
                // When IsNoAutoGiftVer is false, the reborn button is restyled as a gift button:
                // it is moved, its sprite is swapped, its font is set to 28 and its outline colour
                // is given as byte values divided by 255.
                if (AutoGiftChecker.IsNoAutoGiftVer == false)
                {
                    goGameRebornGuideBtn.transform.localPosition = new Vector3(0, -130.5f, 0);
                    goGameRebornGuideBtn.GetComponentInChildren<tk2dSprite>().SetSprite("btn_gift");
                    goGameRebornGuideBtn.GetComponentInChildren<tk2dSprite>().scale = Vector3.one;
                    goGameRebornGuideBtn.GetComponentInChildren<tk2dSprite>().transform.localPosition = new Vector3(0, 15, 0);
                    goGameRebornGuideBtn.GetComponentInChildren<EasyFontTextMesh>().FontSize = 28;
                    goGameRebornGuideBtn.GetComponentInChildren<EasyFontTextMesh>().Size = 28f;
                    goGameRebornGuideBtn.GetComponentInChildren<EasyFontTextMesh>().OutlineColor = new Color(120f / 255f, 11f / 255f, 40f / 255f, 1);
                }
                ShowHandAnim(DirectionType.RightDown, goGameRebornGuideBtn.transform);
                break;
            case UIGuideType.GameEndingScoreNextGuide:
                GameEndingScoreNextGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.RightUp, goGameEndingScoreNextGuideBtn.transform);
                break;
            case UIGuideType.GameEndingScoreCloseGuide:
                GameEndingScoreCloseGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.LeftDown, goGameEndingScoreCloseGuideBtn.transform);
                break;
            case UIGuideType.GamePlayerUILeftGuide:
                GamePlayerUIAttackGuideGO.SetActive(true);
                break;
            case UIGuideType.GamePlayerUIRightGuide:
                GamePlayerUIJumpGuideGO.SetActive(true);
                break;
            case UIGuideType.GamePlayerUIShowTextGuide:
                GamePlayerUIShowTextGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.LeftUp, goUIShowTextBtn.transform);
                break;
            case UIGuideType.LeftRoleGuide:
                LeftRoleGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.LeftDown, goLeftRoleGuideBtn.transform);
                break;
            case UIGuideType.ModelBoxGuide:
                ModelBoxGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.RightDown, ModelBoxGuideBtn.transform);
                break;
            case UIGuideType.BackGuide:
                BackGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.LeftDown, BackGuideBtn.transform);
                break;
            case UIGuideType.MainInterfacePetUpgradeGuide:
                MainInterfacePetUpgradeGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.RightDown, MainInterfacePetUpgradeGuideBtn.transform);
                break;
            case UIGuideType.PetDetailUpgradeGuide:
                PetDetailUpgradeGuideGO.SetActive(true);
                ShowHandAnim(DirectionType.RightUp, PetDetailUpgradeGuideBtn.transform);
                break;
            case UIGuideType.NewPlayerGuide:
                NewPlayerGuideGO.SetActive(true);
                NewPlayerGuideGO.GetComponent<NewPlayerGuide>().Show(gameGuideType);
                break;
            default:
                break;
        }
    }

    private void PlayerBreath(GameObject go)
    {
        // Scales to 1.15 and back, 0.6 s each way. -1 loops means it repeats until killed with the
        // hand's "HandQuence" id.
        go.transform.DOScale(1.15f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetId("HandQuence");
    }

    /// <summary>
    /// Kills the transform's tweens without completing them, so the scale stays wherever the pulse
    /// had reached.
    /// </summary>
    private void StopBreath(GameObject go)
    {
        go.transform.DOKill(false);
    }

    /// <summary>
    /// Does nothing unless started with StartCoroutine; after delayTime seconds it runs the full
    /// Hide(UIGuideType).
    /// </summary>
    public IEnumerator HideInvoke(float delayTime, UIGuideType type)
    {
        yield return new WaitForSeconds(delayTime);
        Hide(type);
    }

    /// <summary>
    /// 隱藏提示遮罩，參數為新手引導遮罩類型
    /// </summary>
    public void Hide(UIGuideType guideType)
    {
        // Order: close through the manager, restore back-key handling, deactivate the box and
        // bubble, then stop the hand loop and button pulse through their shared id.
        Hide();
        PublicSceneObject.Instance.IsReceiveAndroidBackKeyEvent = true;
        gameObject.SetActive(false);
        BubbleTran.gameObject.SetActive(false);
        DOTween.Kill("HandQuence");
        // Turns off only the mask for the given step. The DOKill calls target the mask transforms,
        // not the buttons.
        switch (guideType)
        {
            case UIGuideType.LevelInfoGuide:
                LevelInfoGuideGO.SetActive(false);
                LevelInfoGuideGO.transform.DOKill();
                break;
            case UIGuideType.MainInterfaceUpgradeGuide:
                MainInterfaceUpgradeGuideGO.SetActive(false);
                this.MainInterfaceUpgradeGuideGO.transform.DOKill();
                break;
            case UIGuideType.MainInterfaceStartGameGuide:
                MainInterfaceStartGameGuideGO.SetActive(false);
                MainInterfaceStartGameGuideGO.transform.DOKill();
                break;
            case UIGuideType.CharaterDetailGuide:
                CharaterDetailGuideGO.SetActive(false);
                this.CharaterDetailGuideGO.transform.DOKill();
                break;
            case UIGuideType.GameRebornGuide:
                GameRebornGuideGO.SetActive(false);
                GameRebornGuideGO.transform.DOKill();
                break;
            case UIGuideType.GameEndingScoreNextGuide:
                GameEndingScoreNextGuideGO.SetActive(false);
                GameEndingScoreNextGuideGO.transform.DOKill();
                break;
            case UIGuideType.GameEndingScoreCloseGuide:
                GameEndingScoreCloseGuideGO.SetActive(false);
                GameEndingScoreCloseGuideGO.transform.DOKill();
                break;
            case UIGuideType.GamePlayerUILeftGuide:
                GamePlayerUIAttackGuideGO.SetActive(false);
                GamePlayerUIAttackGuideGO.transform.DOKill();
                break;
            case UIGuideType.GamePlayerUIRightGuide:
                GamePlayerUIJumpGuideGO.SetActive(false);
                break;
            case UIGuideType.GamePlayerUIShowTextGuide:
                GamePlayerUIShowTextGuideGO.SetActive(false);
                break;
            case UIGuideType.LeftRoleGuide:
                LeftRoleGuideGO.SetActive(false);
                LeftRoleGuideGO.transform.DOKill();
                break;
            case UIGuideType.ModelBoxGuide:
                ModelBoxGuideGO.SetActive(false);
                ModelBoxGuideGO.transform.DOKill();
                break;
            case UIGuideType.BackGuide:
                BackGuideGO.SetActive(false);
                BackGuideGO.transform.DOKill();
                break;
            case UIGuideType.MainInterfacePetUpgradeGuide:
                MainInterfacePetUpgradeGuideGO.SetActive(false);
                MainInterfacePetUpgradeGuideGO.transform.DOKill();
                break;
            case UIGuideType.PetDetailUpgradeGuide:
                PetDetailUpgradeGuideGO.SetActive(false);
                PetDetailUpgradeGuideGO.transform.DOKill();
                break;
            case UIGuideType.NewPlayerGuide:
                NewPlayerGuideGO.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// At challenge level 4, this click also clears the LevelInfo and LeftRole flags and marks the
    /// whole UI guide as finished before the level starts.
    /// </summary>
    private void LevelInfoGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.LevelInfoGuide);

        if (PlayerData.Instance.GetCurrentChallengeLevel() == 4)
        {
            PlayerData.Instance.SetUIGuideToFalse(UIGuideType.LevelInfoGuide);
            PlayerData.Instance.SetUIGuideToFalse(UIGuideType.LeftRoleGuide);
            PlayerData.Instance.SetIsUIGuideEndToTrue();
        }
        LevelInfoBoxControl.Instance.StartGameBtOnClick();
    }

    /// <summary>
    /// After the real upgrade runs, the middle dialog plays, and its callback chains into the
    /// character-detail step.
    /// </summary>
    private void MainInterfaceUpgradeGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.MainInterfaceUpgradeGuide);

        ModelInfo.Instance.UpgradeOnClick();
        UIManager.Instance.Show(UIBoxType.DialogBox);
        DialogBox.Instance.ShowUIMiddleDialog(delegate (float alldialogshowTime) {
            Show(UIGuideType.CharaterDetailGuide);
        });
    }

    private void MainInterfaceStartGameGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.MainInterfaceStartGameGuide);

        MainInterfaceControl.Instance.EnterModelBtOnClick();
    }

    /// <summary>
    /// Makes sure the upgrade can be paid before triggering it. If the player owns less than the
    /// cost, the shortfall is added so the balance equals the cost; for example, a cost of 500 with
    /// 200 owned adds 300. The flag is cleared, the upgrade runs, and after the end dialog the back
    /// step is shown.
    /// </summary>
    private void CharaterDetailGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.CharaterDetailGuide);

        //升級
        int count = ModelData.Instance.GetUpgradeCount(102);
        if (ModelData.Instance.GetUpgradeType(102).CompareTo("Coin") == 0)
        {
            int num = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
            if (num < count)
            {
                PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, count - num);
            }
        }
        else
        {
            int num = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
            if (num < count)
            {
                PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, count - num);
            }
        }

        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.CharaterDetailGuide);

        CharacterDetailBox.Instance.UpgradeOnClick();
        UIManager.Instance.Show(UIBoxType.DialogBox);
        DialogBox.Instance.ShowUIEndDialog(delegate (float alldialogshowTime) {
            Show(UIGuideType.BackGuide);
        });
    }

    private void GameRebornGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.GameRebornGuide);
        // The flag is cleared before Reborn, so this step is not shown again.
        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.GameRebornGuide);
        RebornBox.Instance.Reborn();
    }

    private void GameEndingScoreNextGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.GameEndingScoreNextGuide);
        //设置下一关按钮新手引导标识为false
        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.GameEndingScoreNextGuide);
    }

    private void GameEndingScoreCloseGuideBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(UIGuideType.GameEndingScoreCloseGuide);
        
        // The flag is cleared only at challenge level 5; at other levels this step can appear
        // again.
        if (PlayerData.Instance.GetCurrentChallengeLevel() == 5)
        {
            PlayerData.Instance.SetUIGuideToFalse(UIGuideType.GameEndingScoreCloseGuide);
        }
    }

    /// <summary>
    /// Presses the real left button, then resets DialogBox with Init before the begin dialog. When
    /// that dialog ends, the model-box step is shown and the actor camera depth is set to 5.
    /// </summary>
    private void LeftRoleGuideBtnOnClick()
    {
        Hide(UIGuideType.LeftRoleGuide);

        CharacterSelectBox.Instance.LeftBtnOnClick();
        UIManager.Instance.Show(UIBoxType.DialogBox);
        DialogBox.Instance.Init();
        DialogBox.Instance.ShowUIBeginDialog(delegate (float alldialogshowTime) {
            Show(UIGuideType.ModelBoxGuide);
            ActorCameraController.Instance.SetCameraDepth(5);
        });
    }
    private void ModelBoxGuideBtnOnClick()
    {
        Hide(UIGuideType.ModelBoxGuide);
        CharacterSelectBox.Instance.StartGameOnClick();
    }

    /// <summary>
    /// At challenge level 3 the chain ends by setting the camera depth to 2; at any other level it
    /// returns to the model-box step.
    /// </summary>
    private void BackGuideBtnOnClick()
    {
        Hide(UIGuideType.BackGuide);
        MoneyBox.Instance.BackOnClick();
        if (PlayerData.Instance.GetCurrentChallengeLevel() == 3)
        {
            ActorCameraController.Instance.SetCameraDepth(2);
        }
        else
        {
            Show(UIGuideType.ModelBoxGuide);
        }
    }

    private void GamePlayerUIShowTextGuideBtnOnClick()
    {
        Hide(UIGuideType.GamePlayerUIShowTextGuide);
        // Hide stops the hand's tweens but does not deactivate HandGO, so it is hidden here.
        HandGO.SetActive(false);
    }


    /// <summary>
    /// 主界面宠物升级点击事件
    /// </summary>
    private void MainInterfacePetUpgradeGuideOnClick()
    {
        Hide(UIGuideType.MainInterfacePetUpgradeGuide);
        ModelInfo.Instance.PetBoxOnClick();
    }


    //宠物升级界面升级按钮点击事件
    private void PetDetailUpgradeGuideOnClick()
    {
        // Uses the same shortfall top-up as the character upgrade, for pet id 101. Here the
        // upgrade runs before the guide flag is cleared, and the end dialog then chains into the
        // back step.
        Hide(UIGuideType.PetDetailUpgradeGuide);

        //升级
        int count = PetData.Instance.GetCostCount(101);
        if (PetData.Instance.GetCostType(101).CompareTo("Coin") == 0)
        {
            int num = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
            if (num < count)
            {
                PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, count - num);
            }
        }
        else
        {
            int num = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
            if (num < count)
            {
                PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, count - num);
            }
        }

        PetBox.Instance.UpgradeOnClick();

        PlayerData.Instance.SetUIGuideToFalse(UIGuideType.PetDetailUpgradeGuide);

        UIManager.Instance.Show(UIBoxType.DialogBox);
        DialogBox.Instance.ShowUIEndDialog(delegate (float alldialogshowTime) {
            Show(UIGuideType.BackGuide);
        });
    }

}
