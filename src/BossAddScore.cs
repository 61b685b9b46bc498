using UnityEngine;

/// <summary>
/// The score a hit on the boss gives in challenge mode.
/// </summary>
public class BossAddScore : MonoBehaviour
{
    public static BossAddScore Instance;

    public int hitBossScore = 100;

    void Awake()
    {
        Instance = this;
    }

    public int GetHitBoss()
    {
        return hitBossScore;
    }
}
