/*
 * A hidden pickup that, when touched during a boss fight, raises a pooled obstacle of the set type
 * from 4 units below its own spot. For a snake boss it can also make the boss change lane to
 * match.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class UnseeBossObs : PropBase 
{
	private SpawnPool itemPool;
	public ObsType obsType = ObsType.LongStoneObs;
	public bool isChangeLane = true;
	
	public enum ObsType
	{
		LongStoneObs = 0,
		StoneObs = 1,
		BlueLongStoneObs = 2,
		BlueStoneObs = 3,
		RedLongStoneObs = 4,
		RedStoneObs = 5
	}
	
	/// <summary>
	/// With no boss active it turns itself off, so it only works during a boss fight.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		itemPool = PoolManager.Pools["ItemPool"];
		transform.GetChild(0).gameObject.SetActive(false);

		if(BossManager.Instance.currentBoss == null)
		{
			gameObject.SetActive(false);
			return;
		}
	}
	
	public override void GetItem ()
	{
		gameObject.SetActive(false);
		
		if(BossManager.Instance.currentBoss != null)
		{
			// The obstacle is spawned after a 0.01 second delay rather than right away.
			Invoke("CreateObs", 0.01f);
		}
	}

	private void CreateObs()
	{
		Transform itemObj = itemPool.Spawn(obsType.ToString());
		ObstacleBase obs = itemObj.GetComponent<ObstacleBase>();
		obs.Init();
		obs.SetData(obs.id);
		
		// Starts 4 units below and tweens up to this spot over 0.2 seconds.
		itemObj.position = transform.position + new Vector3(0, -4, 0);
		
		itemObj.DOMove(transform.position, 0.2f);
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.SnakeHit);
		
		SceneParticleController.Instance.PlayParticle("FX_zhangaiwu01", transform.position, 2);
		
		//如果是蛇精boss，有几率换道
		if(isChangeLane && BossManager.Instance.currentBoss.bossType == BossBase.BossType.Snake)
		{
			SnakeBoss curBoss = (SnakeBoss)BossManager.Instance.currentBoss;
			// The lane comes from local x using ±0.8 limits: x of -1.2 gives -1, 1.1 gives 1, and
			// 0.3 gives 0.
			float curX = transform.localPosition.x;
			//随机的道具也有可能在左右道
			if(curX < -0.8f)
			{
				curBoss.ChangeLane(-1);
			}
			else if(curX > 0.8f)
			{
				curBoss.ChangeLane(1);
			}
			else
			{
				curBoss.ChangeLane(0);
			}
		}
		GameData.Instance.bossObsCount++;
	}
}
