/// <summary>
/// 蝙蝠怪（飞行怪）
/// </summary>
public class BianFuObs : MonsterBase
{

	public override void Init()
	{
		base.Init();
		if (shadow != null)
		{
			// Mirrors the monster's height: a local y of 3 puts the shadow at local y -3.
			shadow.transform.localPosition = new UnityEngine.Vector3(0, -transform.localPosition.y, 0);
		}
	}

	public override void PlayItemAnimation()
	{
	}
}
