using UnityEngine;

/// <summary>
/// One fruit slot in the player's HUD: shows how many of its fruit were collected this run.
/// </summary>
public class FruitCount : MonoBehaviour
{
    public EasyFontTextMesh countText;
    public PlayerData.ItemType itemType;
    public int count;

    public void SetFruitCount(PlayerData.ItemType itemType)
    {
        this.itemType = itemType;
        GameData data = GameData.Instance;
        switch (itemType)
        {
            case PlayerData.ItemType.Apple: count = data.appleConut; break;
            case PlayerData.ItemType.Pear: count = data.pearConut; break;
            case PlayerData.ItemType.Banana: count = data.bananaConut; break;
            case PlayerData.ItemType.Grape: count = data.grapeConut; break;
            case PlayerData.ItemType.Radish: count = data.radishConut; break;
            default: count = 0; break;
        }
        gameObject.SetActive(true);
        if (countText != null) countText.text = count.ToString();
    }
}
