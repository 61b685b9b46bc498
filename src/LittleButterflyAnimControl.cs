/*
 * Fires the StartAction trigger on the Animator fetched from this object at each enable.
 */
using UnityEngine;

public class LittleButterflyAnimControl : MonoBehaviour
{
    Animator animator;
    void OnEnable()
    {
        animator = GetComponent<Animator>();
    }
    public void StartAction() {
        animator.SetTrigger("StartAction");
    }
}
