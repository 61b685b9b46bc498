using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 鳄鱼精. An attack point queues its throw and plays the attack clip; the clip's event (through
/// BossAnimation.AttackCall) throws one AlligatorBossAttack of the point's type into each of its
/// lanes, landing throwDistance ahead of the player.
/// </summary>
public class AlligatorBoss : BossBase
{
    public float throwDistance = 30;
    public float recycleTime = 10;
    private List<BossAttackPoint> attackList = new List<BossAttackPoint>();

    public override void Attack(BossAttackPoint bossAttackPoint)
    {
        attackList.Add(bossAttackPoint);
        if (bossAttackPoint.isFastAction)
        {
            bossAnimation.FastAttackAction();
        }
        else
        {
            bossAnimation.AttackAction();
        }
    }

    /// <summary>Throws the first queued attack: Sword, Stone or Saw, the prefab of that name.</summary>
    public void Attack()
    {
        BossAttackPoint point = attackList[0];
        attackList.RemoveAt(0);
        Vector3 right = Vector3.Cross(Vector3.up, moveDir).normalized;
        Vector3 landing = PlayerTurnController.Instance.GetPlayerCenterPos() + moveDir * throwDistance;
        foreach (int lane in point.attackLane)
        {
            Transform attackTran = itemPool.Spawn(point.attackType.ToString());
            attackTran.position = transform.position + Vector3.up * 2;
            attackTran.forward = moveDir;
            AlligatorBossAttack attack = attackTran.GetComponent<AlligatorBossAttack>();
            attack.Init();
            attack.DelayRecycle(recycleTime);
            attackTran.DOMove(landing + right * PlayerTurnController.Instance.laneWidth * lane, 1f / point.attackSpeed).SetEase(Ease.Linear);
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.KnifeLight);
    }
}
