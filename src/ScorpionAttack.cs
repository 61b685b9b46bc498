using System.Collections;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// The scorpion boss's blade. It flies back along its forward at the player, hurts on contact and is
/// recycled; like AlligatorBossAttack it counts itself, is recycled after its time or when the boss
/// is gone, and pauses with the game.
/// </summary>
public class ScorpionAttack : ObstacleBase
{
    private float recycleTime;
    /// <summary>Units a second at attack speed 1, and how far the blade flies.</summary>
    public float flySpeed = 30;
    public float flyDistance = 120;

    public override void Init()
    {
        base.Init();
        SetData(id);
        GameData.Instance.bossAttackCount += 1;
        GameData.Instance.GameStateChangeEvent += OnPauseEvent;
    }

    public override void GetItem()
    {
        GameData.Instance.hitBossAttackCount += 1;
        base.GetItem();
        Complete();
    }

    public void FlyToPlayer(float speed)
    {
        transform.DOMove(transform.position - transform.forward * flyDistance, flyDistance / (flySpeed * speed)).SetEase(Ease.Linear);
    }

    public void DelayRecycle(float time)
    {
        recycleTime = time;
        StopCoroutine("IERecycle");
        StartCoroutine("IERecycle");
    }

    IEnumerator IERecycle()
    {
        while (recycleTime > 0)
        {
            while (GameData.Instance.IsPause)
                yield return 0;
            recycleTime -= Time.deltaTime;
            yield return 0;
            if (BossManager.Instance.currentBoss == null) break;
        }
        Complete();
    }

    void Complete()
    {
        transform.DOKill();
        gameObject.SetActive(false);
        PoolManager.Pools["ItemPool"].Despawn(transform);
        GameData.Instance.GameStateChangeEvent -= OnPauseEvent;
    }

    void OnPauseEvent(bool ispause, bool isgameend)
    {
        if (ispause)
            transform.DOPause();
        else
            transform.DOPlay();
    }
}
