using UnityEngine;

/// <summary>
/// 蛇精. Its obstacles can move it into another lane.
/// </summary>
public class SnakeBoss : BossBase
{
    /// <summary>Sideways step per lane, as the scorpion's blades use.</summary>
    public float laneWidth = 1.7f;

    /// <summary>lane is -1 (left), 0 (centre) or 1 (right) across moveDir.</summary>
    public void ChangeLane(int lane)
    {
        Vector3 right = Vector3.Cross(Vector3.up, moveDir).normalized;
        laneOffset = right * laneWidth * lane;
    }
}
