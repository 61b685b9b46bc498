/// <summary>
/// 黑脣魚
/// </summary>
public class HeiChiHeiObs : MonsterBase
{
	public override void Init()
	{
		base.Init();
		if (shadow != null)
		{
			shadow.transform.localPosition = new UnityEngine.Vector3(0, -transform.localPosition.y, 0);
		}
	}

	/// <summary>
	/// Empty, so this monster never runs or moves and its trigger collider stays enabled.
	/// </summary>
	public override void PlayItemAnimation()
	{
	}
}
