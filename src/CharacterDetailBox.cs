using UnityEngine;

/// <summary>
/// Detail screen of the selected character (PlayerData's selected model), where it is upgraded.
/// </summary>
public class CharacterDetailBox : UIBoxBase
{
    public static CharacterDetailBox Instance;

    public override void Init()
    {
        Instance = this;
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.CharacterDetailBox);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        UIManager.Instance.Show(UIBoxType.CharacterSelectBox);
    }

    /// <summary>
    /// Raises the selected character one level, paying the cost of the next level's row. Short of
    /// coins or jewels, the gift box opens with this as its callback.
    /// </summary>
    public void UpgradeOnClick()
    {
        int modelId = PlayerData.Instance.GetSelectedModel();
        if (IDTool.GetModelLevel(modelId) >= ModelData.Instance.GetMaxLevel(IDTool.GetShowModelId(modelId)))
        {
            return;
        }
        int nextModelId = modelId + 1;
        string costType = ModelData.Instance.GetUpgradeType(nextModelId);
        int cost = ModelData.Instance.GetUpgradeCount(nextModelId);
        if (costType == "Coin" || costType == "Jewel")
        {
            bool isCoin = costType == "Coin";
            PlayerData.ItemType item = isCoin ? PlayerData.ItemType.Coin : PlayerData.ItemType.Jewel;
            if (cost > PlayerData.Instance.GetItemNum(item))
            {
                GiftBox.Instance.Show(isCoin ? PayType.CoinGift : PayType.JewelGift, UpgradeOnClick);
                return;
            }
            PlayerData.Instance.ReduceItemNum(item, cost);
        }
        SetModel(nextModelId);
    }

    /// <summary>Opens the one-key full level offer for the selected character.</summary>
    public void OneKeyFullLevelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        OneKeyFullLevelBox.Instance.InitData(PlayerData.Instance.GetSelectedModel());
        UIManager.Instance.Show(UIBoxType.OneKeyFullLevelBox);
    }

    /// <summary>Sets the selected character to its maximum level.</summary>
    public void UpgradeToFullLevel()
    {
        int modelId = PlayerData.Instance.GetSelectedModel();
        int maxLevel = ModelData.Instance.GetMaxLevel(IDTool.GetShowModelId(modelId));
        SetModel(IDTool.GetModelType(modelId) * 100 + maxLevel);
    }

    void SetModel(int modelId)
    {
        PlayerData.Instance.UpdateModelState(modelId);
        PlayerData.Instance.SetSelectedModel(modelId);
    }
}
