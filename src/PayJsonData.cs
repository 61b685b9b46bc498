using UnityEngine;

/// <summary>
/// The billing goods, one row per PayType (named in the first column): title, contents and
/// which texts show. Reads Data/PayJsonData.
/// </summary>
public class PayJsonData : SingletonBase<PayJsonData>
{
    private DataTable table = new DataTable("PayJsonData");

    public string GetGiftTitle(PayType payType)
    {
        return table.GetString(payType.ToString(), "GiftTitle");
    }

    /// <summary>
    /// What the gift gives, one PlayerData.ItemType per item.
    /// </summary>
    public PlayerData.ItemType[] GetGiftItemsTypeArr(PayType payType)
    {
        return ConvertTool.StringToAnyTypeArray<PlayerData.ItemType>(table.GetString(payType.ToString(), "GiftItemsType"), '|');
    }

    /// <summary>
    /// Icon of each item.
    /// </summary>
    public string[] GetGiftItemsIconArr(PayType payType)
    {
        return ConvertTool.StringToAnyTypeArray<string>(table.GetString(payType.ToString(), "GiftItemsIcon"), '|');
    }

    /// <summary>
    /// Count of each item.
    /// </summary>
    public int[] GetGiftItemsCountsArr(PayType payType)
    {
        return ConvertTool.StringToAnyTypeArray<int>(table.GetString(payType.ToString(), "GiftItemsCounts"), '|');
    }

    /// <summary>
    /// Whether the gift is on sale.
    /// </summary>
    public bool GetIsActivedState(PayType payType)
    {
        return table.GetBool(payType.ToString(), "IsActived");
    }

    public bool GetHintText1ActiveState(PayType payType)
    {
        return table.GetBool(payType.ToString(), "HintText1Active");
    }

    public bool GetDescText1ActiveState(PayType payType)
    {
        return table.GetBool(payType.ToString(), "DescText1Active");
    }

    public bool GetDescText2ActiveState(PayType payType)
    {
        return table.GetBool(payType.ToString(), "DescText2Active");
    }
}
