using UnityEngine;

/// <summary>
/// The coin or score label that pops up for collected pickups. Only one shows at a time; the
/// state clears when the label goes, with its scene too.
/// </summary>
public class DropItem : MonoBehaviour
{
    public static bool isShowing;

    public EasyFontTextMesh countText;
    public float showTime = 1f;

    public void Show(int count)
    {
        isShowing = true;
        gameObject.SetActive(true);
        if (countText != null) countText.text = count.ToString();
        Invoke("Recycle", showTime);
    }

    void OnDisable()
    {
        isShowing = false;
    }

    void Recycle()
    {
        isShowing = false;
        DropItemManager.Instance.Recycle(transform);
    }
}
