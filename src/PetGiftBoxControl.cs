/*
 * Runs the pet gift purchase box. Show configures texts and buttons for the pet gift pay type,
 * reports a show event and starts a staged reveal coroutine. Buying goes through the pay manager,
 * and a successful callback closes the box and grants the first pet of each group the player
 * lacks. Hide stops and undoes the reveal before closing, so the box is complete when shown again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PayBuild;

public class PetGiftBoxControl : UIBoxBase
{
    public static PetGiftBoxControl Instance;

    public GameObject goCancelBtn;
    public GameObject goCloseBtn;
    public GameObject goGetBtn;

    public EasyFontTextMesh HintText1;
    public EasyFontTextMesh HintText2;
    public EasyFontTextMesh DescText1;
    public EasyFontTextMesh DescText2;
    public EasyFontTextMesh TitleText;
    public EasyFontTextMesh PayBtText;

    public tk2dSprite CloseBtSprite;

    public BoxCollider BtnBoxCollider;
    public ParticleSystem GetBtnParticle;

    public Transform[] tranGiftItemArr;
    public Transform tranBtnContainer;

    public override void Init()
    {
        Instance = this;

        TitleText.text = PayJsonData.Instance.GetGiftTitle(PayType.PetGift);
    }

    public override void Show()
    {
        base.Show();

        // SetCancelBtn is the callback through which the configurator picks between a
        // cancel-and-get layout and a close-only layout.
        PayUIConfigurator.PayUIConfig(PayType.PetGift, TitleText, HintText1, HintText2, DescText1, DescText2, goGetBtn, goCancelBtn, CloseBtSprite, SetCancelBtn);

        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_Pet, GiftEventType.Show);


        // Started by name so that RevertShowIE can stop it with StopCoroutine using the same
        // string.
        StartCoroutine("ShowIE");
    }

    void SetCancelBtn(bool state)
    {
        // True puts a cancel button beside the get button at x ±70. False centres the get button
        // lower and shows the close button and particle effect instead.
        if (state)
        {
            goCancelBtn.SetActive(true);
            goCloseBtn.SetActive(false);

            goGetBtn.transform.localPosition = new Vector3(70f, -155f, 0);
            goCancelBtn.transform.localPosition = new Vector3(-70f, -155f, 0);

            GetBtnParticle.gameObject.SetActive(false);
        }
        else
        {
            goCancelBtn.SetActive(false);
            goCloseBtn.SetActive(true);
			
            goGetBtn.transform.localPosition = new Vector3(0, -165f, 0);
            GetBtnParticle.gameObject.SetActive(true);
        }
    }

    public override void Hide()
    {
        // Restoring the elements first means a Hide during the reveal does not leave them inactive
        // for the next Show.
        RevertShowIE();

        base.Hide();

        UIManager.Instance.Hide(UIBoxType.PetGiftBox);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        Hide();
    }

    void PayCallBack(string result)
    {
        // Any result other than Success leaves the box open and grants nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }

        int petNum = PetData.Instance.GetDataRow();

        // Pet rows count in groups of five, so 12 rows give startType 2, and groups 1 and 2 are
        // checked.
        int startType = (petNum) / 5;

        int[] petIndexArray = PlayerData.Instance.GetPetState();

        bool petIndexState = false;

        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);

        Hide();

        for (int i = 1; i <= startType; i++)
        {
            petIndexState = false;

            // A pet state's group is its value divided by 100, so 203 belongs to group 2.
            for (int j = 0; j < petIndexArray.Length; j++)
            {
                if (petIndexArray[j] / 100 == i)
                {
                    petIndexState = true;
                }
            }

            if (petIndexState == false)
            {
                // A missing group gets its first pet, encoded as group times 100 plus 1. With
                // states 101 and 203 and startType 3, only 301 is added.
                PlayerData.Instance.UpdatePetState(i * 100 + 1);
            }
            // This runs inside the loop, so the button is hidden only when startType is at least
            // 1.
            PetBox.Instance.petGiftBtnGO.gameObject.SetActive(false);
        }

        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_Pet, GiftEventType.Pay);

    }

    #region 按钮点击

	void CancelBtnOnClick()
	{
	    AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
	
	    Hide();
	}
	
	void CloseBtnOnClick()
	{
	    AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
	
	    Hide();
	}
	
	void BuyBtnOnClick()
	{
	    AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
	
	    PayBuildPayManage.Instance.Pay(15, PayCallBack);
	
	    CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_Pet, GiftEventType.Click);
	}


    #endregion

    /// <summary>
    /// Reveals the parts 0.05 seconds apart: first the title, then the hint and first description
    /// as the pay data allows, then the second description and buttons, then each gift item. With
    /// four items the reveal ends at 0.35 seconds.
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

        HintText1.gameObject.SetActive(PayJsonData.Instance.GetHintText1ActiveState(PayType.PetGift));
        DescText1.gameObject.SetActive(PayJsonData.Instance.GetDescText1ActiveState(PayType.PetGift));

        yield return new WaitForSeconds(0.05f);

        DescText2.gameObject.SetActive(PayJsonData.Instance.GetDescText2ActiveState(PayType.PetGift));
        tranBtnContainer.gameObject.SetActive(true);

        for (int i = 0; i < tranGiftItemArr.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            tranGiftItemArr[i].gameObject.SetActive(true);
        }
    }

    void RevertShowIE()
    {
        // Forces the items, buttons, title and descriptions active at once, however far the reveal
        // had got.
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
