/*
 * Fills one character card on the selection screen: name and level, coin bonus, description, HP
 * pips, and an upgrade button. The button's label, cost and icon depend on whether the model is
 * unowned (level 0), upgradable, or at max level. Init reads all of this data and must run before
 * the click handlers, which use the cached modelId, modelLevel, upgradeType and upgradeCount.
 * Clicking an unowned card pays the cost, moves to the next id and runs Init again. Clicking an
 * owned card opens the detail box instead. Instance points to the card whose Init ran last.
 */
using UnityEngine;

public class ModelInfo : MonoBehaviour
{
    /// <summary>
    /// Init sets this, so with several cards it refers to whichever card was initialised most
    /// recently.
    /// </summary>
    public static ModelInfo Instance = null;

    /// <summary>
    /// 武器等级
    /// </summary>
    public EasyFontTextMesh LVText;

    /// <summary>
    /// 武器描述
    /// </summary>
    public EasyFontTextMesh descText;

    public EasyFontTextMesh upgradeTipText;
    public EasyFontTextMesh petTipText;

    public EasyFontTextMesh upgradeText;
    public BoxCollider upgradeBtn;

    /// <summary>
    /// 升级类型(金币或钥匙)
    /// </summary>
    public tk2dSprite upgradeTypeSprite;

    /// <summary>
    /// 升级费用
    /// </summary>
    public tk2dTextMesh upgradeCountText;
    public GameObject UpgradeBtObj;
    public GameObject ManjiObj;
    public GameObject UpgradeCost;

    /// <summary>
    /// 金币加成
    /// </summary>
    public EasyFontTextMesh ScoreAddText;

    /// <summary>
    /// 信息Bg
    /// </summary>
    public Transform tranInfoBg;
    /// <summary>
    /// 等级Bg
    /// </summary>
    public Transform tranLevelBg;
    /// <summary>
    /// 分数加成Bg
    /// </summary>
    public Transform tranScoreAddBg;
    /// <summary>
    /// 描述Bg
    /// </summary>
    public Transform tranDescBg;
    /// <summary>
    /// 属性Bg
    /// </summary>
    public Transform tranAttributeBg;
    /// <summary>
    /// 按钮区域
    /// </summary>
    public Transform tranBtnContainer;

    public Transform tranPetBtn;

    /// <summary>
    /// 武器血量
    /// </summary>
    public Transform hpFront;

    /// <summary>
    /// Id of the model shown on this card. The next level's cost is read at modelId + 1, so the
    /// code treats consecutive ids as consecutive levels.
    /// </summary>
    int modelId;
    /// <summary>
    /// 服饰允许显示的Id
    /// </summary>
    int showModelId;
    /// <summary>
    /// 武器等级
    /// </summary>
    int modelLevel;
    /// <summary>
    /// 最大等级
    /// </summary>
    int maxLevel;
    /// <summary>
    /// 合成,(需要金币适量)
    /// </summary>
    int upgradeCount;
    /// <summary>
    /// 升级方式 Coin,Jewel,Money
    /// </summary>
    string upgradeType;

    string nameText;

    public void Init(int modelId)
    {
        Instance = this;

        this.modelId = modelId;

        modelLevel = IDTool.GetModelLevel(modelId);
        // Name, coin bonus, description, max level and HP are all looked up by showModelId, while
        // the level and the next upgrade's cost come from modelId itself.
        showModelId = IDTool.GetShowModelId(modelId);
        nameText = ModelData.Instance.GetName(showModelId);
        if (modelLevel == 0)
        {
            LVText.text = nameText;
        }
        else
        {
            LVText.text = nameText + " 等级" + modelLevel;
        }
        // The value is treated as a fraction: 0.25 is scaled to 25, formatted with no decimals,
        // and shown as "+25%".
        ScoreAddText.text = "+" + (ModelData.Instance.GetCoinAddPercent(showModelId)*100f).ToString("0") + "%";
        //左下角文字
        descText.text = ModelData.Instance.GetDesc(showModelId);

        maxLevel = ModelData.Instance.GetMaxLevel(showModelId);
        // upgradeType and upgradeCount are refreshed only when another level exists; at max level
        // they keep the values from any earlier Init.
        if (IDTool. GetModelLevel(modelId) != maxLevel)
        {
            int nextModelId = modelId + 1;
            upgradeType = ModelData.Instance.GetUpgradeType(nextModelId);
            upgradeCount = ModelData.Instance.GetUpgradeCount(nextModelId);
        }

        // Lights as many HP pips as the HP value, e.g. HP 3 turns on the first three children of
        // hpFront.
        SetStep(hpFront, ModelData.Instance.GetHP(showModelId));

        // Level 0 means the character is not owned yet, so the button summons it and the cost
        // panel is shown.
        if (modelLevel == 0)
        {
            UpgradeBtObj.SetActive(true);
            ManjiObj.SetActive(false);
            upgradeText.text = "召 唤";
            upgradeTipText.gameObject.SetActive(false);
            upgradeBtn.enabled = true;
            UpgradeCost.SetActive(true);
            upgradeTypeSprite.gameObject.SetActive(true);
            upgradeCountText.text = upgradeCount.ToString();
            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("coin_icon");
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel_icon");
            }
			else if (upgradeType.CompareTo("Money") == 0)
            {
				// A Money cost gets no icon: the sprite is hidden while the count text is still
				// filled in above.
				upgradeTypeSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            // Owned cards hide the cost panel, though the icon and count are still updated below
            // when another level exists.
            UpgradeCost.SetActive(false);
            if (modelLevel != maxLevel)
            {
                upgradeTypeSprite.gameObject.SetActive(true);
                if (upgradeType.CompareTo("Coin") == 0)
                {
                    upgradeTypeSprite.SetSprite("coin_icon");
                }
                else if (upgradeType.CompareTo("Jewel") == 0)
                {
                    upgradeTypeSprite.SetSprite("jewel_icon");
                }
                upgradeCountText.text = upgradeCount.ToString();
                UpgradeBtObj.SetActive(true);
                ManjiObj.SetActive(false);
                upgradeText.text = "升 级"; 
                upgradeBtn.enabled = true;
            }
            else
            {
                // At max level the max-level badge replaces the upgrade button, and the collider
                // is disabled so clicks no longer reach it.
                UpgradeBtObj.SetActive(false);
                ManjiObj.SetActive(true);
                upgradeText.text = "满 级";
                upgradeTipText.gameObject.SetActive(false);
                upgradeBtn.enabled = false;
            }
        }
        // Runs last so the tip badge reflects the final modelId; it can turn the badge back on
        // after the level-0 branch hid it.
        SetUpgradeCount();
    }

    /// <summary>
    /// 设置初始化属性条显示激活的数量
    /// </summary>
    void SetStep(Transform frontParent, int num)
    {
        // Children at index num and above are turned off. A num of zero or less hides all pips,
        // and a num above childCount shows all of them.
        for (int i = 0; i < frontParent.childCount; i++)
        {
            frontParent.GetChild(i).gameObject.SetActive(i < num);
        }
    }

    /// <summary>
    /// 设置服饰可升级个数
    /// </summary>
    public void SetUpgradeCount()
    {   
        int toolConutn = ToolController.GetTipCounnt(modelId);
        // The badge shows the count only when it is positive and is hidden otherwise.
        if (toolConutn > 0)
        {
            upgradeTipText.gameObject.SetActive(true);
            upgradeTipText.text = toolConutn.ToString();
        }
        else
        {
            upgradeTipText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置宠物可召唤和升级个数
    /// </summary>
    public void SetPetCount(int petId)
    {
        // Same badge rule for the pet button, keyed by the pet id passed in rather than by this
        // card's model.
        int toolCount = ToolController.GetPetTipCounnt(petId);
        if (toolCount > 0)
        {
            petTipText.gameObject.SetActive(true);
            petTipText.text = toolCount.ToString();
        }
        else {
            petTipText.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 升级,合成, 召唤
    /// </summary>
    public void UpgradeOnClick()
    {
        //召唤
        if (modelLevel == 0)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CallRole);
            // Only Coin and Jewel are charged here. Any other type, such as Money, goes straight
            // on to granting the model.
            if (upgradeType.CompareTo("Coin") == 0)
            {
                if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
                {
                    // When funds fall short, the gift box opens with UpgradeOnClick as its
                    // callback, and this call returns without charging or granting anything.
                    GiftBox.Instance.Show(PayType.CoinGift, UpgradeOnClick);
                    return;
                }
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, upgradeCount);
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
                {
                    GiftBox.Instance.Show(PayType.JewelGift, UpgradeOnClick);
                    return;
                }
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
            }

            // The owned form is the next id. It is stored in PlayerData and Init runs again so the
            // card refreshes for that id.
            modelId += 1;
            PlayerData.Instance.UpdateModelState(modelId);
            Init(modelId);

            //检测是否能解锁限时礼包
            if (ModelData.Instance.GetDataRow() / 5 > PlayerData.Instance.GetModelState().Length && (PayJsonData.Instance.GetIsActivedState(PayType.CharactersGift)))
            {
                // Reached when the row count divided by 5 with integer division (e.g. 23 rows
                // gives 4) exceeds the model state array length and the CharactersGift is active.
                // The GuangDian pay version leaves the button as it was.
                if (PlatformSetting.Instance.PayVersionType != PayVersionItemType.GuangDian)
                    CharacterSelectBox.Instance.aoteJiazhuBtn.SetActive(true);
            }
            else
            {
                CharacterSelectBox.Instance.aoteJiazhuBtn.SetActive(false);
            }

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Player_WakeUp, new string[] { "角色召唤", ModelData.Instance.GetName(modelId) });
        }
        else//显示详细页面或升级
        {
            // Owned cards store this model as the selected one in PlayerData, then hide the
            // selection box and show the detail box.
            AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
            CharacterSelectBox.Instance.HideNow();
            PlayerData.Instance.SetSelectedModel(modelId);
            UIManager.Instance.Show(UIBoxType.CharacterDetailBox);
        }
    }
   
    //打开宠物界面
    public void PetBoxOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        CharacterSelectBox.Instance.HideNow();
        UIManager.Instance.Show(UIBoxType.PetBox);
    }
}
