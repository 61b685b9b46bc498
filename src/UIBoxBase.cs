using UnityEngine;

/// <summary>
/// Base of the UI boxes that UIManager and GameUIManager show and hide.
/// </summary>
public abstract class UIBoxBase : MonoBehaviour
{
    public virtual void Init() { }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public abstract void Back();
}
