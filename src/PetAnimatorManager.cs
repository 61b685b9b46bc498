using UnityEngine;

/// <summary>
/// Plays a pet model's animations through its Animator.
/// </summary>
public class PetAnimatorManager : MonoBehaviour
{
    Animator animator;

    public void Init()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void Idle()
    {
        animator.SetTrigger("Idle");
    }

    public void Show()
    {
        animator.SetTrigger("Show");
    }
}
