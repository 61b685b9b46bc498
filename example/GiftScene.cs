// The host's part: the menu's gift boxes, as the scene file holds them.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The new player, full level, pet gift and month card reward boxes, each with its parts.</summary>
    static partial void BuildGiftBoxes(Transform ui)
    {
        NewPlayerGiftBox newPlayer = Fill(Make<NewPlayerGiftBox>(UIBoxType.NewPlayerGiftBox.ToString(), ui, false));
        newPlayer.tranGiftItemArr = GiftItems(newPlayer.transform, 3);
        newPlayer.IconSpriteArr = new tk2dSprite[3];
        newPlayer.CountTextArr = new tk2dTextMesh[3];
        for (int i = 0; i < 3; i++)
        {
            newPlayer.IconSpriteArr[i] = Make<tk2dSprite>("Icon", newPlayer.tranGiftItemArr[i]);
            newPlayer.CountTextArr[i] = Make<tk2dTextMesh>("Count", newPlayer.tranGiftItemArr[i]);
        }
        OneKeyFullLevelBox fullLevel = Fill(Make<OneKeyFullLevelBox>(UIBoxType.OneKeyFullLevelBox.ToString(), ui, false));
        fullLevel.tranGiftItemArr = GiftItems(fullLevel.transform, 1);
        PetGiftBoxControl pet = Fill(Make<PetGiftBoxControl>(UIBoxType.PetGiftBox.ToString(), ui, false));
        pet.tranGiftItemArr = GiftItems(pet.transform, 4);
        Make<MonthCardGiftRewardBox>(UIBoxType.MonthCardGiftRewardBox.ToString(), ui, false);
    }

    static Transform[] GiftItems(Transform box, int count)
    {
        Transform[] items = new Transform[count];
        for (int i = 0; i < count; i++) items[i] = Make("GiftItem" + i, box).transform;
        return items;
    }
}
