using UnityEngine;

/// <summary>
/// Coin or jewel offer, opened when the player is short of them.
/// </summary>
public class GiftBox : UIBoxBase
{
    public static GiftBox Instance;

    /// <summary>Title of the gift on offer.</summary>
    public EasyFontTextMesh titleText;

    PayType payType;
    /// <summary>What the caller retries once the offer is bought.</summary>
    System.Action buyCallBack;

    public override void Init()
    {
        Instance = this;
    }

    /// <summary>Opens the offer of payType; callBack is the action that needed it.</summary>
    public void Show(PayType payType, System.Action callBack)
    {
        this.payType = payType;
        buyCallBack = callBack;
        titleText.text = PayJsonData.Instance.GetGiftTitle(payType);
        UIManager.Instance.Show(UIBoxType.GiftBox);
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.GiftBox);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    /// <summary>Buys the offer through billing; paid, its items are added, the box closes and the action that needed them runs again.</summary>
    void BuyBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        PayBuild.PayBuildPayManage.Instance.Pay((int)payType, BuyCallBack);
    }

    void BuyCallBack(string result)
    {
        if (result.CompareTo("Success") != 0)
            return;
        PlayerData.ItemType[] typeArr = PayJsonData.Instance.GetGiftItemsTypeArr(payType);
        int[] countArr = PayJsonData.Instance.GetGiftItemsCountsArr(payType);
        for (int i = 0; i < typeArr.Length; i++)
        {
            PlayerData.Instance.AddItemNum(typeArr[i], countArr[i]);
        }
        Hide();
        buyCallBack();
    }
}
