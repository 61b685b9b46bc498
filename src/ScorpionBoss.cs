/*
 * Drives the scorpion boss: taking hits, dying, and throwing axes along lanes. Attack queues each
 * attack point's lane pair and starts an animation. The public VeticalAxe, HorizontalAxe and
 * HorizontalAndVertical each take the oldest queued pair and spawn pooled ScorpionAttack objects
 * that fly at the player. Each call to Attack must be matched by exactly one of those three calls,
 * in the same order, or later attacks read the wrong lanes.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DG.Tweening;
using System.Collections.Generic;

public class ScorpionBoss : BossBase {
	private BossAttackPoint bossAttackPoint;
	/// <summary>
	/// Copied from the latest attack point and used by every axe spawned afterwards.
	/// </summary>
	private float attackSpeed = 1f;

	/// <summary>
	/// [1,-1]表示在左右道；
	/// </summary>
	private List<List<int>> bossAttackSetList = new List<List<int>>();
	
	public override void BeAttack (float attackHP)
	{
		if(BossManager.Instance.currentBoss == null)
		{
			return;
		}
		// In challenge mode a hit only adds score and HP is left alone; otherwise HP drops and is
		// clamped at 0 before the bar updates.
		if(GameData.Instance.isTiaoZhanModel){
			GameData.Instance.ScoreCount += BossAddScore.Instance.GetHitBoss();
		}
		if(!GameData.Instance.isTiaoZhanModel){
			curHp -= attackHP;
			curHp = curHp < 0 ? 0 : curHp;
			SetHP();
		}

		AudioManger.Instance.PlaySound(AudioManger.SoundName.HitBoss);

		StartCoroutine("IEBeHitSlow");
		bossAnimation.HitAction();

		if(curHp <= 0)
		{
			// Clearing currentBoss makes later hits return at the top of this method, so the death
			// branch runs once.
			BossManager.Instance.currentBoss = null;
			BossManager.Instance.deadBigBoss = this;
			StartCoroutine(IEDelayDead());
			//开启boss死掉奖励
			CreateSectionManage.Instance.CreatePropSectionInBossModel();
			
			//开启吸铜钱技能
			PlayerController.Instance.StartMagnet(20);

			//杀死boss每日任务
			DailyMissionCheckManager.Instance.Check(DailyMissionType.KillBoss, 1);
		}
	}
	
	/// <summary>
	/// Each hit pushes the boss further away by hitDistance for about 0.5 seconds. A coin burst
	/// starts 0.1 seconds in, so every hit also scatters coins.
	/// </summary>
	protected override IEnumerator IEBeHitSlow()
	{
		keepDistance = initKeepDistance + hitDistance;
		yield return new WaitForSeconds(0.1f);
		SceneParticleController.Instance.PlayParticle("FX_guaiwushouji02", transform.position + transform.up * 2 + transform.forward * -1.5f, 1.5f, transform);
		DropItemManager.Instance.BossExplodeCoin(transform, 0.3f);
		yield return new WaitForSeconds(0.4f);
		keepDistance = initKeepDistance;
	}
	
	public override void Attack(BossAttackPoint bossAttackPoint)
	{
		this.bossAttackPoint = bossAttackPoint;
		BossAttackPoint.AttackType attackType = bossAttackPoint.attackType;
		List<int> attackLane = bossAttackPoint.attackLane;
		attackSpeed = bossAttackPoint.attackSpeed;

		// Attack points must carry exactly two lanes; any other count is logged and the attack is
		// dropped without being queued.
		if (attackLane.Count != 2)
		{
			Debug.LogError("lane Count not right");
			return;
		}
		// Queued for every attack type, including horizontal, so the consumers can always take the
		// first entry.
		bossAttackSetList.Add(bossAttackPoint.attackLane);
		if (attackType == BossAttackPoint.AttackType.AxeHorizontal)
		{
			StartHorizontalAxe();
		}
		else if (attackType == BossAttackPoint.AttackType.AxeVertical)
		{
			StartVerticalAxe();
		}
		else if (attackType == BossAttackPoint.AttackType.AxeHorizontalAndVertical)
		{
			StartHorizontalAndVertical();
		}
	}

	private void StartVerticalAxe()
	{
		if (bossAttackPoint.isFastAction)
		{
			bossAnimation.FastVeticalAttack();
		}
		else
		{
			bossAnimation.VeticalAttack();
		}
	}

	public void VeticalAxe()
	{
		List<int> laneList = bossAttackSetList[0];
		bossAttackSetList.RemoveAt(0);
		// Sorting changes the attack point's own list, since the queue holds that same list
		// object.
		laneList.Sort();
		for (int i = 0; i < laneList.Count; i++)
		{
			int lane = laneList[i];
			Transform attackVerTran = itemPool.Spawn("ScorpionAttackVetical");
			attackVerTran.gameObject.SetActive(true);
			// A lane value is a multiplier on the boss's right vector, so lanes -1 and 1 put axes
			// 1.7 units to each side of centre.
			attackVerTran.position = transform.position + transform.right * 1.7f * lane + transform.up * 2.8f + transform.forward * 2f;
			attackVerTran.forward = moveDir;
			ScorpionAttack bossVerAttack = attackVerTran.GetComponent<ScorpionAttack>();
			bossVerAttack.Init();
			bossVerAttack.DelayRecycle(20f);
			bossVerAttack.FlyToPlayer(attackSpeed);
		}

		AudioManger.Instance.PlaySound(AudioManger.SoundName.KnifeLight);
	}

	private void StartHorizontalAxe()
	{
		bossAnimation.HorizontalAttack();
	}

	public void HorizontalAxe()
	{
		// The horizontal axe ignores lanes but still removes its queued pair so the next vertical
		// attack reads its own.
		bossAttackSetList.RemoveAt(0);
		Transform attackHorTran = itemPool.Spawn("ScorpionAttackHorizontal");
		attackHorTran.gameObject.SetActive(true);
		attackHorTran.position = transform.position + transform.up * 0.8f + transform.forward * 1f;
		attackHorTran.forward = moveDir;
		ScorpionAttack bossHorAttack = attackHorTran.GetComponent<ScorpionAttack>();
		bossHorAttack.Init();
		bossHorAttack.DelayRecycle(20f);
		bossHorAttack.FlyToPlayer(attackSpeed);
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.KnifeLight);
	}

	private void StartHorizontalAndVertical()
	{
		if (bossAttackPoint.isFastAction)
		{
			bossAnimation.FastVeticalAttack();//注意这里没有写错是vertical
		}
		else
		{
			bossAnimation.VeticalAttack();
		}
	}

	public void HorizontalAndVertical()
	{
		StartCoroutine(IEHorizontalAndVertical());
	}

	/// <summary>
	/// Throws the horizontal axe first and then the vertical ones about 0.06 seconds later.
	/// </summary>
	private IEnumerator IEHorizontalAndVertical()
	{
		Transform attackHorTran = itemPool.Spawn("ScorpionAttackHorizontal");
		attackHorTran.gameObject.SetActive(true);
		attackHorTran.position = transform.position + transform.up * 1f + transform.forward * 1f;
		attackHorTran.forward = moveDir;
		ScorpionAttack bossHorAttack = attackHorTran.GetComponent<ScorpionAttack>();
		bossHorAttack.Init();
		bossHorAttack.DelayRecycle(20f);
		bossHorAttack.FlyToPlayer(attackSpeed);

		float waitTimeSec = 0.06f;
		while (waitTimeSec > 0)
		{
			// Time only counts down while the game is unpaused, so pausing cannot let the delay
			// slip by.
			while (GameData.Instance.IsPause)
			{
				yield return null;
			}
			
			waitTimeSec -= Time.deltaTime;
			yield return null;
		}

		List<int> laneList = bossAttackSetList[0];
		bossAttackSetList.RemoveAt(0);
		laneList.Sort();
		for (int i = 0; i < laneList.Count; i++)
		{
			int lane = laneList[i];
			Transform attackVerTran = itemPool.Spawn("ScorpionAttackVetical");
			attackVerTran.gameObject.SetActive(true);
			attackVerTran.position = transform.position + transform.right * 1.7f * lane + transform.up * 2.8f + transform.forward * 2f;
			attackVerTran.forward = moveDir;
			ScorpionAttack bossVerAttack = attackVerTran.GetComponent<ScorpionAttack>();
			bossVerAttack.Init();
			bossVerAttack.DelayRecycle(20f);
			bossVerAttack.FlyToPlayer(attackSpeed);
		}

		AudioManger.Instance.PlaySound(AudioManger.SoundName.KnifeLight);
	}
}
