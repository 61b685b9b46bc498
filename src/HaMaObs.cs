/// <summary>
/// Uses MonsterBase and runs backwards once its animation plays; knocked away, it counts for the
/// level's KillHaMa mission.
/// </summary>
public class HaMaObs : MonsterBase
{
    protected override void PlayHitObsAction()
    {
        base.PlayHitObsAction();
        MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.KillHaMa, ++GameData.Instance.KillHaMaCount);
    }
}
