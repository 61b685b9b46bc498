/*
 * Runs the paid new-player gift popup: it fills item icons and counts from the gift data, reveals
 * its parts one after another on show, and hands a purchase to the pay manager. Init fills the
 * item slots once. Show lets PayUIConfigurator set the texts and buttons, calling SetCancelBtn to
 * pick the button layout. It then starts the staggered ShowIE reveal. Hide stops that reveal
 * through RevertShowIE and shows the items, buttons, title and descriptions again. A pay result of
 * "Success" grants the items, marks the gift bought and hides this gift's button on
 * CharacterSelectBox.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerGiftBox : UIBoxBase
{
    #region field

    public GameObject goCancelBtn;
    public GameObject goCloseBtn;
    public GameObject goGetBtn;
    public EasyFontTextMesh HintText1;
    public EasyFontTextMesh HintText2;
    public EasyFontTextMesh DescText1;
    public EasyFontTextMesh DescText2;
    public EasyFontTextMesh PayBtText;
    public tk2dSprite CloseBtSprite;
    public tk2dSprite GetBtnSprite;
    public BoxCollider BtnBoxCollider;
    public EasyFontTextMesh TitleText;
    public ParticleSystem GetBtnParticle;
    public tk2dSprite[] IconSpriteArr;
    public tk2dTextMesh[] CountTextArr;
    public Transform[] tranGiftItemArr;
    public Transform tranBtnContainer;

    #endregion

    #region public func
    public override void Init()
    {
        TitleText.text = PayJsonData.Instance.GetGiftTitle(PayType.NewPlayerGift);
        string[] iconArr = PayJsonData.Instance.GetGiftItemsIconArr(PayType.NewPlayerGift);
        int[] countArr = PayJsonData.Instance.GetGiftItemsCountsArr(PayType.NewPlayerGift);
        // Sprite and count slots are indexed by the icon array's length, so the scene needs at
        // least as many slots as the data lists icons.
        for (int i = 0; i < iconArr.Length; i++)
        {
            IconSpriteArr[i].SetSprite(iconArr[i]);
            CountTextArr[i].text = "X" + countArr[i];
        }
    }

    public override void Show()
    {
        base.Show();
        PayUIConfigurator.PayUIConfig(PayType.NewPlayerGift, TitleText, HintText1, HintText2, DescText1, DescText2, goGetBtn, goCancelBtn, CloseBtSprite, SetCancelBtn);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_NewPlayerGift, GiftEventType.Show);

        // The coroutine is started by its name so that RevertShowIE can stop it with StopCoroutine
        // using the same string.
        StartCoroutine("ShowIE");
    }

    /// <summary>
    /// PayUIConfigurator passes the state. With true, cancel and get sit side by side at x of -70
    /// and 70 (y -155), and the close button and particle are hidden. With false, only close and a
    /// centred get button at y -165 are shown, with the particle on.
    /// </summary>
    private void SetCancelBtn(bool state)
    {
        if (state)
        {
            goCancelBtn.SetActive(true);
            goCloseBtn.SetActive(false);
            goGetBtn.transform.localPosition = new Vector3(70, -155, 0);
            goCancelBtn.transform.localPosition = new Vector3(-70, -155, 0);
            GetBtnParticle.gameObject.SetActive(false);
        }
        else
        {
            goCancelBtn.SetActive(false);
            goCloseBtn.SetActive(true);
            goGetBtn.transform.localPosition = new Vector3(0, -165, 0);
            GetBtnParticle.gameObject.SetActive(true);
        }
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.NewPlayerGiftBox);
		// The level-info guide opens here only on the ChangWan pay version when the C-type bag is
		// enabled.
		if(PlatformSetting.Instance.PayVersionType == PayVersionItemType.ChangWan && AutoGiftChecker.IsCTypeBagEnabled)
		{
			GameGuideBox.Instance.Show(UIGuideType.LevelInfoGuide);
		}
        GetBtnParticle.Stop();
        // Stopping the reveal and restoring visibility makes sure no part stays hidden if Hide
        // interrupts ShowIE partway.
        RevertShowIE();
    }
    #endregion


     #region 【UICTRL代码】
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }
    private void GetOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // The result arrives later through GetGiftPayCallBack; nothing is granted on the click
        // itself.
        PayBuild.PayBuildPayManage.Instance.Pay(1, GetGiftPayCallBack);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_NewPlayerGift, GiftEventType.Click);
    }

    private void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
    private void CancelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    void GetGiftPayCallBack(string result)
    {
        // Any result other than exactly "Success" leaves the gift unbought and the popup open.
        if (result.CompareTo("Success") != 0)
            return;

        PlayerData.ItemType[] typeArr = PayJsonData.Instance.GetGiftItemsTypeArr(PayType.NewPlayerGift);
        int[] countArr = PayJsonData.Instance.GetGiftItemsCountsArr(PayType.NewPlayerGift);
        for (int i = 0; i < typeArr.Length; i++)
        {
            PlayerData.Instance.AddItemNum(typeArr[i], countArr[i]);
        }
        Hide();
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_NewPlayerGift, GiftEventType.Pay);
        PlayerData.Instance.SetNewPlayerGiftState(true);
        // Hiding the entry button on CharacterSelectBox keeps the player from opening the gift
        // again after buying it.
        CharacterSelectBox.Instance.newPlayerGiftBtn.SetActive(false);
    }

    /// <summary>
    /// Reveals the popup in 0.05-second steps: first the title, then hint 1 and description 1, then
    /// description 2 with the buttons, then each gift item. With three items, the last one appears
    /// after 0.05 × 6 = 0.3 seconds. The hint and description texts stay visible only if the gift
    /// data says so.
    /// </summary>
    IEnumerator ShowIE()
    {
        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            tranGiftItemArr[i].gameObject.SetActive(false);
        }
        tranBtnContainer.gameObject.SetActive(false);
        TitleText.gameObject.SetActive(false);
        DescText1.gameObject.SetActive(false);
        DescText2.gameObject.SetActive(false);
        HintText1.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.05f);
        TitleText.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        HintText1.gameObject.SetActive(PayJsonData.Instance.GetHintText1ActiveState(PayType.NewPlayerGift));
        DescText1.gameObject.SetActive(PayJsonData.Instance.GetDescText1ActiveState(PayType.NewPlayerGift));
        yield return new WaitForSeconds(0.05f);
        DescText2.gameObject.SetActive(PayJsonData.Instance.GetDescText2ActiveState(PayType.NewPlayerGift));
        tranBtnContainer.gameObject.SetActive(true);
        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            tranGiftItemArr[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This restores the items, buttons, title and both descriptions to visible, so an interrupted
    /// reveal does not leave them hidden for the next use.
    /// </summary>
    void RevertShowIE()
    {
        StopCoroutine("ShowIE");
        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            tranGiftItemArr[i].gameObject.SetActive(true);
        }
        tranBtnContainer.gameObject.SetActive(true);
        TitleText.gameObject.SetActive(true);
        DescText1.gameObject.SetActive(true);
        DescText2.gameObject.SetActive(true);
    }

    #endregion
}
