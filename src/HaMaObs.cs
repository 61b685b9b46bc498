/// <summary>
/// Uses MonsterBase unchanged and runs backwards once its animation plays.
/// </summary>
public class HaMaObs : MonsterBase
{

}
