using UnityEngine;

/// <summary>
/// Fills a pay box from the pay table and picks its button layout for the billing version.
/// </summary>
public static class PayUIConfigurator
{
    /// <summary>
    /// Sets the title of payType, and calls setCancelBtn with true (Get and Cancel side by side)
    /// for the GuangDian version, false (Get and Close) otherwise. The pay table holds no hint or
    /// description wording, so those texts keep what the box has (the boxes show or hide them by
    /// the table's active flags); the buttons and close sprite are placed by the box's callback.
    /// </summary>
    public static void PayUIConfig(PayType payType, EasyFontTextMesh titleText, EasyFontTextMesh hintText1, EasyFontTextMesh hintText2,
        EasyFontTextMesh descText1, EasyFontTextMesh descText2, GameObject getBtn, GameObject cancelBtn, tk2dSprite closeBtSprite,
        System.Action<bool> setCancelBtn)
    {
        titleText.text = PayJsonData.Instance.GetGiftTitle(payType);

        setCancelBtn(PlatformSetting.Instance.PayVersionType == PayVersionItemType.GuangDian);
    }
}
