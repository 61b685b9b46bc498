using UnityEngine;

/// <summary>
/// 蛇精. The helper fires at it from when it starts to follow (BossManager.Reborn starts that again
/// after a revive); its obstacles can move it into another lane.
/// </summary>
public class SnakeBoss : BossBase
{
    /// <summary>Sideways step per lane, as the scorpion's blades use.</summary>
    public float laneWidth = 1.7f;

    protected override void StartFollow()
    {
        base.StartFollow();
        BossModelBulletManager.Instance.StarFire();
    }

    /// <summary>lane is -1 (left), 0 (centre) or 1 (right) across moveDir.</summary>
    public void ChangeLane(int lane)
    {
        Vector3 right = Vector3.Cross(Vector3.up, moveDir).normalized;
        laneOffset = right * laneWidth * lane;
    }
}
