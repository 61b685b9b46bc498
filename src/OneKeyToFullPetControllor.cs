/*
 * Popup that offers a paid, one-step upgrade of a pet to its maximum level. InitData must run
 * before Show: it caches the pet id, type and max level, which Show uses for the name and icon and
 * the payment callback uses to build the new pet state. Show sets the layout through
 * PayUIConfigurator, logs a show event and starts ShowIE's staged reveal. Hide stops the reveal
 * and restores the revealed parts before closing through UIManager. Payment starts in GetOnClick,
 * and only a "Success" result closes the box, reports the skipped levels to daily missions and
 * stores the max-level pet.
 */
using UnityEngine;
using System.Collections;

public class OneKeyToFullPetControllor : UIBoxBase
{
    public static OneKeyToFullPetControllor Instance;

    public GameObject goCloseButton;

    public GameObject goBuyButton;
    public GameObject goCancelBtn;

    public EasyFontTextMesh textTitle;
    public EasyFontTextMesh textHint1;
    public EasyFontTextMesh textHint2;
    public EasyFontTextMesh textDesc1;
    public EasyFontTextMesh textDesc2;
    public EasyFontTextMesh textPayBt;

    public tk2dSprite imageCloseBt;
    public ParticleSystem GetBtnParticle;

    public tk2dSprite IconImage;
    public EasyFontTextMesh NameText;

    int modelId;
    /// <summary>
    /// modelType and maxLevel are combined in PayCallBack to form the id of the max-level pet.
    /// </summary>
    int modelType;
    int maxLevel;

    public Transform[] tranGiftItemArr;
    public Transform tranBtnContainer;

    public override void Init()
    {
        Instance = this;
    }


    public void InitData(int modelId)
    {
        this.modelId = modelId;
        modelType = IDTool.GetModelType(modelId);
        maxLevel = PetData.Instance.GetMaxLevel(modelId);
    }

    public override void Show()
    {
        base.Show();

        NameText.text = PetData.Instance.GetName(modelId);
        IconImage.SetSprite(PetData.Instance.GetIconName(modelId));

        // SetCancelBtn is the layout callback: true shows cancel and buy side by side, false a
        // centred buy button with the close button and particles.
        PayUIConfigurator.PayUIConfig(PayType.OneKey2FullPet, textTitle, textHint1, textHint2, textDesc1, textDesc2, goBuyButton, goCancelBtn, imageCloseBt, SetCancelBtn);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullPet, GiftEventType.Show);

        StartCoroutine("ShowIE");
    }
    void SetCancelBtn(bool state)
    {

        if (state)
        {
            //AB B组
            goCancelBtn.SetActive(true);
            goCloseButton.SetActive(false);
            goBuyButton.transform.localPosition = new Vector3(70, -120, 0);
            goCancelBtn.transform.localPosition = new Vector3(-70, -120, 0);
            GetBtnParticle.gameObject.SetActive(false);
        }
        else
        {
            //AB A组
            goCancelBtn.SetActive(false);
            goCloseButton.SetActive(true);
            goBuyButton.transform.localPosition = new Vector3(0f, -130f, 0);
            GetBtnParticle.gameObject.SetActive(true);
        }
    }
    public override void Hide()
    {
        // Restores the parts ShowIE hides, so closing in the middle of the reveal leaves nothing
        // switched off.
        RevertShowIE();

        base.Hide();
        UIManager.Instance.Hide(UIBoxType.OneKeyFullPetLevelBox);
    }


    /// <summary>
    /// 返回按钮点击事件
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    private void PayCallBack(string result)
    {
        // Any result other than "Success" leaves the box open and grants nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }
        Hide();

        // Levels skipped by the purchase, e.g. max level 10 from level 3 counts as 7 upgrades
        // toward the daily mission. It is computed before the state is updated.
        int upgradeCount = maxLevel - IDTool.GetModelLevel(modelId);
        DailyMissionCheckManager.Instance.Check(DailyMissionType.UpgradePet, upgradeCount);

        PlayerData.Instance.SetOneKeyToFullPetGetedState(true);
        // Builds the stored id as type times 100 plus level, e.g. type 4 at max level 10 gives
        // 410.
        PlayerData.Instance.UpdatePetState(modelType * 100 + maxLevel);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullPet, GiftEventType.Pay);
    }

    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);

        Hide();
    }

    public void CancelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    public void GetOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Nothing is granted here; PayCallBack does that once the payment reports success.
        PayBuild.PayBuildPayManage.Instance.Pay(7, PayCallBack);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_OneKeyFullPet, GiftEventType.Click);
    }


    IEnumerator ShowIE()
    {
        textTitle.gameObject.SetActive(false);
        textDesc1.gameObject.SetActive(false);
        textDesc2.gameObject.SetActive(false);
        textHint1.gameObject.SetActive(false);

        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            tranGiftItemArr[i].gameObject.SetActive(false);
        }
        tranBtnContainer.gameObject.SetActive(false);

        // This box waits 0.1 s before the title, then 0.05 s between each of the later steps.
        yield return new WaitForSeconds(0.1f);

        textTitle.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.05f);

        textHint1.gameObject.SetActive(PayJsonData.Instance.GetHintText1ActiveState(PayType.OneKey2FullPet));
        textDesc1.gameObject.SetActive(PayJsonData.Instance.GetDescText1ActiveState(PayType.OneKey2FullPet));
        tranBtnContainer.gameObject.SetActive(true);


        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);

            tranGiftItemArr[i].gameObject.SetActive(true);

            // The second description appears with the first gift item, so an empty item array
            // never shows it here.
            if (i == 0)
            {
                textDesc2.gameObject.SetActive(PayJsonData.Instance.GetDescText2ActiveState(PayType.OneKey2FullPet));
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

        textTitle.gameObject.SetActive(true);
        textDesc1.gameObject.SetActive(true);
        textDesc2.gameObject.SetActive(true);
    }

}
