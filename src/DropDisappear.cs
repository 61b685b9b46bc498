using UnityEngine;

/// <summary>
/// The light shown where an earlier drop icon disappears; recycled after showTime.
/// </summary>
public class DropDisappear : MonoBehaviour
{
    public float showTime = 0.5f;

    public void Show()
    {
        gameObject.SetActive(true);
        Invoke("Recycle", showTime);
    }

    void Recycle()
    {
        DropItemManager.Instance.Recycle(transform);
    }
}
