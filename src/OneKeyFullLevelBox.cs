/*
 * Popup that offers a paid, one-step upgrade of a character to full level. Show lets
 * PayUIConfigurator lay out the texts and buttons, logs a show event, and starts ShowIE to reveal
 * the title, hints, button row and gift items in short timed steps. Hide stops that reveal and
 * turns the items, buttons, title and descriptions back on, so each opening starts from the same
 * layout. The buy button starts a payment whose callback, on a "Success" result only, closes the
 * box, upgrades through CharacterDetailBox and records the gift as taken.
 */
using UnityEngine;
using System.Collections;


public class OneKeyFullLevelBox : UIBoxBase
{

    public static OneKeyFullLevelBox Instance;

    /// <summary>
    /// 取消按钮
    /// </summary>	
    public GameObject goCancelBtn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject goCloseBtn;

    public GameObject goGetBtn;

    public EasyFontTextMesh HintText1;
    public EasyFontTextMesh HintText2;

    public EasyFontTextMesh DescText1;
    public EasyFontTextMesh DescText2;

    public BoxCollider BtnBoxCollider;

    public EasyFontTextMesh TitleText;

    public ParticleSystem GetBtnParticle;

    public tk2dSprite IconSprite;
    public EasyFontTextMesh NameText;

    public EasyFontTextMesh HintText;
    public EasyFontTextMesh PayBtText;

    public tk2dSprite CloseBtSprite;

    public Transform[] tranGiftItemArr;

    public Transform tranBtnContainer;

    int modelId;

    public override void Init()
    {
        Instance = this;
        TitleText.text = PayJsonData.Instance.GetGiftTitle(PayType.OneKey2FullLV);

    }


    public void InitData(int modelId)
    {
        this.modelId = modelId;
        NameText.text = ModelData.Instance.GetName(modelId);
        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
    }

    public override void Show()
    {
        base.Show();

        // SetCancelBtn is passed in as the callback that picks the layout: true shows cancel and
        // buy side by side, false shows a centred buy button with the close button and particle
        // effect.
        PayUIConfigurator.PayUIConfig(PayType.OneKey2FullLV, TitleText, HintText1, HintText2, DescText1, DescText2, goGetBtn, goCancelBtn, CloseBtSprite, SetCancelBtn);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullLevel, GiftEventType.Show);

        StartCoroutine("ShowIE");
    }
    void SetCancelBtn(bool state)
    {
        if (state)
        {
            //AB B组
            goCloseBtn.SetActive(false);
            goCancelBtn.SetActive(true);
            // In this layout the two buttons sit at x = +70 and x = -70 on the same row.
            goGetBtn.transform.localPosition = new Vector3(70, -120, 0);
            goCancelBtn.transform.localPosition = new Vector3(-70, -120, 0);
            GetBtnParticle.gameObject.SetActive(false);
        }
        else
        {
            //AB A组
            goCancelBtn.SetActive(false);
            goCloseBtn.SetActive(true);
            goGetBtn.transform.localPosition = new Vector3(0f, -130f, 0);
            GetBtnParticle.gameObject.SetActive(true);
        }
    }
    public override void Hide()
    {
        // Stops the staged reveal and restores the parts it hides, so closing in the middle of the
        // reveal leaves nothing switched off.
        RevertShowIE();

        base.Hide();
        // Which manager closes the box depends on whether the logo scene is the current scene.
        if (GlobalConst.SceneName == GlobalConst.SceneLogo)
        {
            UIManager.Instance.Hide(UIBoxType.OneKeyFullLevelBox);
        }
        else
        {
            GameUIManager.Instance.Hide(UIBoxType.OneKeyFullLevelBox);
        }
    }

    /// <summary>
    /// 返回按钮点击事件
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    void BuyBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Nothing is granted here; the upgrade happens only in UpgradeToFullLevelCallBack.
        PayBuild.PayBuildPayManage.Instance.Pay(12, UpgradeToFullLevelCallBack);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullLevel, GiftEventType.Click);
    }
    void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    void CancelBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    /// <summary>
    /// 升级到满级
    /// </summary>
    void UpgradeToFullLevelCallBack(string result)
    {
        // Any result other than "Success" leaves the box open and changes nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }
        Hide();
        // The upgrade itself runs through CharacterDetailBox.Instance, so that box must already
        // exist when payment succeeds.
        CharacterDetailBox.Instance.UpgradeToFullLevel();
        PlayerData.Instance.SetOneKeyToFullLevelGetedState(true);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullLevel, GiftEventType.Pay);
    }


    IEnumerator ShowIE()
    {
        // Everything revealed later is hidden first, so the box starts blank each time it opens.
        TitleText.gameObject.SetActive(false);
        DescText1.gameObject.SetActive(false);
        DescText2.gameObject.SetActive(false);
        HintText1.gameObject.SetActive(false);

        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            tranGiftItemArr[i].gameObject.SetActive(false);
        }
        tranBtnContainer.gameObject.SetActive(false);

        // Timing: the title appears after 0.05 s, then the hint, first description and buttons
        // after another 0.05 s, then one gift item every 0.05 s.
        yield return new WaitForSeconds(0.05f);

        TitleText.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.05f);

        HintText1.gameObject.SetActive(PayJsonData.Instance.GetHintText1ActiveState(PayType.OneKey2FullLV));
        DescText1.gameObject.SetActive(PayJsonData.Instance.GetDescText1ActiveState(PayType.OneKey2FullLV));
        tranBtnContainer.gameObject.SetActive(true);


        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);

            tranGiftItemArr[i].gameObject.SetActive(true);
            // The second description appears with the first gift item. With an empty item array
            // this coroutine never shows it.
            if (i == 0)
            {
                DescText2.gameObject.SetActive(PayJsonData.Instance.GetDescText2ActiveState(PayType.OneKey2FullLV));

            }
        }

        yield return new WaitForSeconds(0.02f);
    }

    void RevertShowIE()
    {
        // Stopped by name, matching the string passed to StartCoroutine in Show.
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

}
