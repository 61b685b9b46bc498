// The host's part: a row of obstacles in the right lane before the boss, where a run can die.
using UnityEngine;

public static partial class Scenes
{
    static partial void BuildRunEnd()
    {
        for (int i = 0; i < 4; i++) Put<ObstacleBase>(11, ItemType.CommonObstacle, new Vector3(1.7f, 0.5f, 770 + 5 * i));
    }
}
