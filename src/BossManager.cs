/*
 * Singleton holding the live boss (currentBoss), the boss playing its death sequence (deadBigBoss)
 * and the attack-mode flags. Bosses fill in and clear these fields themselves.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// boss管理
/// </summary>
public class BossManager : SingletonBase<BossManager>
{
    public BossBase currentBoss;
    /// <summary>
    /// 原始死亡类
    /// </summary>
    public BossBase deadBigBoss;
    private bool isAttackingBoss = false;
    public bool HasAttackBoss;
    public bool IsAttackingBoss
    {
        get
        {
            return isAttackingBoss;
        }
        set
        {
            // Setting true also latches HasAttackBoss, which stays true until Init clears it.
            isAttackingBoss = value;
            if (value)
            {
                HasAttackBoss = true;
            }
        }
    }
    public List<Transform> bossAttackTranList = new List<Transform>();

    /// <summary>
    /// Restarts bullet fire only during a snake boss fight, and only while a current boss exists.
    /// </summary>
    public void Reborn()
    {
        if (IsAttackingBoss && currentBoss != null&& currentBoss.bossType == BossBase.BossType.Snake)
        {
            BossModelBulletManager.Instance.StarFire();
        }
    }
    public void Init()
    {
        IsAttackingBoss = false;
        HasAttackBoss = false;
        currentBoss = null;
        deadBigBoss = null;
    }

    /// <summary>
    /// 比较两个boss 位置
    /// </summary>
    int ComparePosZ(Transform a, Transform b)
    {
        if (a.localPosition.z > b.localPosition.z)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Expects currentBoss to be set, because it reads bossType from it directly.
    /// </summary>
    public BossBase.BossType GetCurrentlyBossType() {
        return currentBoss.bossType;
    }
}
