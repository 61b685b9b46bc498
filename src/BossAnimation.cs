/*
 * Wraps the boss's Animator. The public action methods fire named triggers on it, and the *Call
 * methods, run as animation events, forward to the boss component found on a parent. That boss
 * component is looked up on first use and then cached.
 */
using UnityEngine;

public class BossAnimation : MonoBehaviour {
    /// <summary>
    ///  UnityEngine.Animator
    /// </summary>
    public Animator animator;
    /// <summary>
    /// 引用
    /// </summary>
    ScorpionBoss scorpion;
    AlligatorBoss alligator;
    void OnEnable()
    {
        // The Animator is fetched on every enable, so it must sit on this same GameObject.
        animator = GetComponent<Animator>();
    }
    public void AttackAction()
    {
        animator.SetTrigger("AttackAction");
    }
    public void FastAttackAction() {
        animator.SetTrigger("FastAttackAction");
    }
    public void DeadAction() {
        animator.SetTrigger("DeadAction");
    }
    public void HitAction() {
        animator.SetTrigger("HitAction");
    }
    public void HorizontalAttack()
    {
        animator.SetTrigger("HorizontalAttackAction");
    }
    public void VeticalAttack() {
        animator.SetTrigger("VeticalAttackAction");
    }

    public void FastVeticalAttack() {
        animator.SetTrigger("FastVeticalAttackAction");
    }

    //動畫事件呼叫
    public void VeticalAttackCall() {
        // All three scorpion callbacks share this cached lookup, so only the first of them
        // searches the parents.
        if (scorpion==null) {
            scorpion = GetComponentInParent<ScorpionBoss>();
        }
        scorpion.VeticalAxe();
    }
    //動畫事件呼叫
    public void HorizontalAttackCall()
    {
        if (scorpion == null) {
            scorpion = GetComponentInParent<ScorpionBoss>();
        }
        scorpion.HorizontalAxe();
    }

    //動畫事件呼叫
    public void FastVeticalAttackCall() {
        if (scorpion == null) {
            scorpion = GetComponentInParent<ScorpionBoss>();
        }
        scorpion.HorizontalAndVertical();
    }

    public void AttackCall() {
        // Same lazy lookup as the scorpion callbacks, but for the alligator boss.
        if (alligator == null) {
            alligator = GetComponentInParent<AlligatorBoss>();
        }
        alligator.Attack();
    }
}
