using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 炮弹
/// </summary>
public class BossAttackPoint : PropBase
{
    public List<int> attackLane;
    public float attackSpeed = 1;
    public bool isFastAction = true;
    /// <summary>
    /// 攻击类型
    /// </summary>
    public AttackType attackType;
    public enum AttackType
    {
        Sword,//刀
        Stone,//石头
        Saw,//大刀
        AxeHorizontal,//大刀横劈
        AxeVertical,//大刀纵劈
        AxeHorizontalAndVertical//横劈加纵劈
    }
    public override void Init()
    {
        base.Init();
        // The first child stays hidden, and the point acts only through its trigger.
        transform.GetChild(0).gameObject.SetActive(false);
        // The 0.3 s delay gives whichever boss spawns time to set BossManager.currentBoss. If no
        // boss is set by then, the point hides itself.
        Invoke("CheckHide", 0.3f);

    }
    /// <summary>
    /// 3个boss 等其中一个 0.3秒后激发 为了 最后get到 currentBoss 且为null时 隐藏
    /// </summary>
    private void CheckHide()
    {
        if (BossManager.Instance.currentBoss == null)
        {
            gameObject.SetActive(false);
            return;
        }
    }
    public override void GetItem()
    {
        // With no living boss, touching the point just consumes it.
        if (BossManager.Instance.currentBoss != null)
        {
            BossManager.Instance.currentBoss.Attack(this);
        }
        gameObject.SetActive(false);
    }
}
