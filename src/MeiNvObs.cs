/// <summary>
/// 梅女
/// </summary>
public class MeiNvObs : MonsterBase
{

	/// <summary>
	/// Left empty, so it stays in place and keeps its animation collider enabled.
	/// </summary>
	public override void PlayItemAnimation()
	{
	}
}
