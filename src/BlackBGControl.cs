/*
 * Controls one tk2d sprite used as a dimming backdrop behind UI boxes. Init must run first: it
 * registers the static Instance, hides the sprite and caches its MeshRenderer. Show picks a render
 * layer, sorting order and target colour from the box type. It then fades the sprite toward that
 * colour with a DOTween tween tagged by a fixed id, so a new call replaces any fade still running.
 */
using UnityEngine;
using DG.Tweening;

public class BlackBGControl : MonoBehaviour
{

    [HideInInspector]
    public static BlackBGControl Instance;

    public tk2dSprite blackSprite;
    private MeshRenderer blackMeshRenderer;

    /// <summary>
    /// Last values chosen by Show. They persist between calls, so a box type matched by no case
    /// keeps the previous call's layer, order and colour.
    /// </summary>
    private int layer;
    private int sortingOrder;
    private Color color;

    /// <summary>
    /// White at alpha 0 fades the backdrop out, and alpha 0.8 dims what lies behind it.
    /// </summary>
    private Color hideColor = new Color(1, 1, 1, 0);
    private Color showColor = new Color(1, 1, 1, 0.8f);

    public void Init()
    {
        Instance = this;
  
        gameObject.SetActive(true);

        blackSprite.gameObject.SetActive(false);
        blackMeshRenderer = blackSprite.transform.GetComponent<MeshRenderer>();
        // The sprite sits on layer 5 until Show or SetLayer moves it.
        layer = 5;
        blackSprite.gameObject.layer = layer;
    }

    public void Show(UIBoxType dialogType, float showTime = 0.4f)
    {
        switch (dialogType)
        {
            case UIBoxType.MainInterface:
            case UIBoxType.CharacterSelectBox:
            case UIBoxType.MoneyBox:
            case UIBoxType.LevelSelectBox:
            case UIBoxType.PetBox:
            case UIBoxType.CharacterDetailBox:
            case UIBoxType.GamePlayerUI:
            case UIBoxType.GameResumeBox:
                // Full-screen boxes get an invisible backdrop. This group leaves layer unchanged,
                // so the sprite stays on whatever layer an earlier call set.
                sortingOrder = 0;
                color = hideColor;
                break;

            case UIBoxType.SettingBox:
            case UIBoxType.SignInBox:
            case UIBoxType.QuitGameBox:
            case UIBoxType.ActivityBox:
            case UIBoxType.KeyConversionBox:
            case UIBoxType.ConversionCenterBox:
            case UIBoxType.StrengthBox:
            case UIBoxType.LevelInfoBox:
            case UIBoxType.CharactersGiftBox:
            case UIBoxType.AotemanZaohuan:
            case UIBoxType.LockWuJinBox:
            case UIBoxType.AchievementBox:
            case UIBoxType.ComplainBox:
            case UIBoxType.TomorrowGiftBox:
            case UIBoxType.ThreeStarGiftBox:
            case UIBoxType.FourStarGiftBox:
            case UIBoxType.FiveStarGiftBox:
            case UIBoxType.ChallengeModeBox:
            case UIBoxType.LuckyNumbers:
            case UIBoxType.GamePlayingActivity:
            case UIBoxType.ClearanceRedPaper:
            case UIBoxType.ExchangeActivity:
            case UIBoxType.GamePauseBox:
            case UIBoxType.GameRebornBox:
            case UIBoxType.ScoreBox:
            case UIBoxType.WujinScoreBox:
            case UIBoxType.TiaozhanScoreBox:
            case UIBoxType.DialogBox:
                // Higher box tiers go on higher layers, with sorting orders spaced by 20. For
                // example, ShopBox gives layer 14, order 60 and alpha 0.8.
                layer = 12;
                sortingOrder = 20;
                color = showColor;
                break;

            case UIBoxType.SignInRewardBox:
            case UIBoxType.KeyConversionRewardBox:
            case UIBoxType.PhoneNumberBox:
            case UIBoxType.DoubleCoinBox:
            case UIBoxType.LevelGiftBox:
            case UIBoxType.GameRewardBox:
                layer = 13;
                sortingOrder = 40;
                color = showColor;
                break;

            case UIBoxType.ShopBox:
            case UIBoxType.DiscountGiftBox:
            case UIBoxType.OneKeyFullLevelBox:
            case UIBoxType.OneKeyFullPetLevelBox:
            case UIBoxType.MonthCardGiftBox:
            case UIBoxType.MonthCardGiftRewardBox:
            case UIBoxType.PetGiftBox:
            case UIBoxType.AwardItemBox:
            case UIBoxType.CommonGift:
            case UIBoxType.CommonGiftAward:
                layer = 14;
                sortingOrder = 60;
                color = showColor;
                break;

            case UIBoxType.ShopSureBox:
            case UIBoxType.GiftBox:
            case UIBoxType.NewPlayerGiftBox:
                layer = 15;
                sortingOrder = 80;
                color = showColor;
                break;
        }

        // The sprite is activated even when fading to the hidden colour, so after a hide it stays
        // active but transparent.
        blackSprite.gameObject.SetActive(true);
        blackMeshRenderer.sortingOrder = sortingOrder;
        // Killing by id stops an earlier fade, which would otherwise keep writing its own target
        // colour over this one.
        DOTween.Kill("BlackSpriteTween");
        DOTween.To(() => blackSprite.color, x => blackSprite.color = x, color, showTime).SetId("BlackSpriteTween");

        blackSprite.gameObject.layer = layer;
    }

    /// <summary>
    /// Changes only the layer; sorting order and colour stay as Show left them.
    /// </summary>
    public void SetLayer(int layer)
    {
        blackSprite.gameObject.layer = layer;
    }

}
