/*
 * Thin wrapper over the Animator on the same object. Each method fires one named trigger, and
 * SetSpeed scales playback. Init must run first, since anim stays null until then;
 * MonsterBase.Init calls it.
 */
using UnityEngine;

public class MonsterAnimatorManager : MonoBehaviour
{
	private Animator anim;

	public void Init()
	{
		anim = transform.GetComponent<Animator>();
	}

	public void Idle()
	{
		anim.SetTrigger("IdleTrigger");
	}
	public void Run()
	{
		anim.SetTrigger("RunTrigger");
	}
	public void BeHit()
	{
		anim.SetTrigger("BeHitTrigger");
	}
	public void Attack()
	{
		anim.SetTrigger("AttackTrigger");
	}
	public void Talk()
	{
		anim.SetTrigger("TalkTrigger");
	}
	public void Scare()
	{
		anim.SetTrigger("ScareTrigger");
	}
	public void LookBack()
	{
		anim.SetTrigger("LookBackTrigger");
	}
	public void HitScreen()
	{
		anim.SetTrigger("HitScreenTrigger");
	}
	public void Open()
	{
		anim.SetTrigger("OpenTrigger");
	}
	public void TurnLeft()
	{
		anim.SetTrigger("TurnLeftTrigger");
	}
	public void TurnRight()
	{
		anim.SetTrigger("TurnRightTrigger");
	}
	public void Over()
	{
		anim.SetTrigger("OverTrigger");
	}
	/// <summary>
	/// A speed of 1 is normal playback and 0 freezes the animation.
	/// </summary>
	public void SetSpeed(float speed)
	{
		anim.speed = speed;
	}
}
