/// <summary>
/// 恶魚
/// </summary>
public class EYuObs : MonsterBase
{

}
