using UnityEngine;

/// <summary>
/// 鳄鱼精. Its BossAnimation calls Attack from the attack clip's event.
/// </summary>
public class AlligatorBoss : BossBase
{
    public void Attack()
    {
    }
}
