/// <summary>
/// The score a hit on the boss gives in challenge mode.
/// </summary>
public class BossAddScore : SingletonBase<BossAddScore>
{
    public int hitBossScore = 100;

    public int GetHitBoss()
    {
        return hitBossScore;
    }
}
