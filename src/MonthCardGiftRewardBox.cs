/*
 * Shows a month-card reward panel that grants the month-card gift items on any way the player
 * closes it, then chooses what the game shows next. Show drops the panel from the top hidden
 * position to the show position, and Hide slides it back and deactivates it once the tween
 * completes. Every close path (Back, the get button, the close button) runs GetItem before Hide.
 * So a close always records the claim, adds the items and sends the analytics event before the
 * next box is chosen.
 */
using UnityEngine;
using DG.Tweening;


public class MonthCardGiftRewardBox : UIBoxBase
{
    #region Field

    public static MonthCardGiftRewardBox Instance;

    #endregion

    #region public func
    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        transform.localPosition = GlobalConst.TopHidePos;
        // Killing tweens on this transform stops a hide tween still in progress, so its HideCall
        // cannot deactivate the panel after it has reappeared.
        DOTween.Kill(transform);
        // High quality uses an elastic overshoot and otherwise a single back-overshoot ease; both
        // take the same time.
        if (QualitySetting.IsHighQuality)
        {
            transform.DOLocalMove(GlobalConst.ShowPos, GlobalConst.PlayTime).SetEase(Ease.OutElastic);
        }
        else
        {
            transform.DOLocalMove(GlobalConst.ShowPos, GlobalConst.PlayTime).SetEase(Ease.OutBack);
        }
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOLocalMove(GlobalConst.TopHidePos, GlobalConst.PlayTime).OnComplete(HideCall);
        // The box-type checks below read curBoxType only after this box has been hidden in
        // UIManager.
        UIManager.Instance.Hide(UIBoxType.MonthCardGiftRewardBox);
        if (UIManager.Instance.curBoxType == UIBoxType.CharacterSelectBox)
        {
            AutoGiftChecker.iEnterModelSelectTimes++;
        }
        // Only one follow-up runs, in order of priority: discount gift, then the common gift if it
        // has not been bought, then the level-info guide on challenge level 1.
        if (UIManager.Instance.curBoxType == UIBoxType.LevelInfoBox)
        {
            if (AutoGiftChecker.IsCTypeBagEnabled)
            {
                CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_Discount, GiftEventType.Auto);
                UIManager.Instance.Show(UIBoxType.DiscountGiftBox);
            }
            else if (PlatformSetting.Instance.IsOpenCommonGiftType
                     && !PlayerData.Instance.GetCommonGiftIsBuy()) //常驻礼包
            {
                UIManager.Instance.Show(UIBoxType.CommonGift);
            }
            else if (PlayerData.Instance.GetCurrentChallengeLevel() == 1)
            {
                GameGuideBox.Instance.Show(UIGuideType.LevelInfoGuide);
            }
        }
    }

    private void HideCall()
    {
        gameObject.SetActive(false);
    }

    //===================================================
    //【UICTRL代码】
    //===================================================
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GetItem();
        Hide();
    }

    private void GetBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GetItem();
        Hide();
    }

    private void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        GetItem();
        Hide();
    }

    /// <summary>
    /// Grants the month-card gift and marks it claimed; it runs on every close path.
    /// </summary>
    void GetItem()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        PlayerData.Instance.SetMonthCardGiftRewardsState(true);
        // Only the month number is stored, so a claim in March records 3 with no year.
        PlayerData.Instance.SetBuyMonthCardDate(System.DateTime.Now.Month);

        PlayerData.ItemType[] typeArr = PayJsonData.Instance.GetGiftItemsTypeArr(PayType.MonthCardGift);
        int[] countArr = PayJsonData.Instance.GetGiftItemsCountsArr(PayType.MonthCardGift);
        // The count array is indexed by the type array's length, so the gift data must give at
        // least as many counts as types.
        for (int i = 0; i < typeArr.Length; i++)
        {
            PlayerData.Instance.AddItemNum(typeArr[i], countArr[i]);
        }

        PlayerData.Instance.SetMonthCardGiftRewardsState(true);

        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Reward_MonthCard,
            "State", "确认次数",
            "Level", PlayerData.Instance.GetSelectedLevel().ToString());
    }

    #endregion

}
