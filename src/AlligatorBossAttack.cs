/*
 * A pooled boss attack that counts itself on Init and pauses or resumes its tweens with the game's
 * pause state. It leaves play when collected or when the DelayRecycle countdown ends or the boss
 * is gone; Complete then despawns it and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;

public class AlligatorBossAttack : ObstacleBase {
	private float recycleTime;
	private Transform selfTran;
	private Transform bossTran;
	private bool isFly;
	public float attackBossHp = 5;
	bool isRealAttack = true;
	float speed = 80;

	public override void Init ()
	{
		base.Init ();
		SetData (id);
		GameData.Instance.bossAttackCount += 1;
		GameData.Instance.GameStateChangeEvent += OnPauseEvent;
	}

	public override void GetItem ()
	{
		GameData.Instance.hitBossAttackCount += 1;
		base.GetItem ();
		transform.DOKill ();
		Complete ();
	}

	public void DelayRecycle(float time)
	{
		recycleTime = time;
		// Restarting by name replaces any running countdown with the new time instead of running
		// two.
		StopCoroutine ("IERecycle");
		StartCoroutine ("IERecycle");
	}

	IEnumerator IERecycle()
	{
		while (recycleTime > 0) {
			// Time does not run down while paused.
			while(GameData.Instance.IsPause)
				yield return 0;
			recycleTime -= Time.deltaTime;
			yield return 0;
			if (BossManager.Instance.currentBoss == null) {
				Complete ();
				recycleTime = 0;
				yield break;
			}
		}
		Complete ();
	}


	void Complete ()
	{
		transform.DOKill ();
		gameObject.SetActive (false);
		PoolManager.Pools ["ItemPool"].Despawn (transform);
		// This pairs with the subscription in Init, so a respawned instance is not subscribed
		// twice.
		GameData.Instance.GameStateChangeEvent -= OnPauseEvent;
	}

	void OnPauseEvent(bool ispause, bool isgameend)
	{
		if (ispause)
			transform.DOPause ();
		else
			transform.DOPlay ();
	}
}
