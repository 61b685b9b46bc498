/*
 * Monster that walks sideways once triggered, left or right by moveDirValue, at a fixed 10 units
 * per second. When knocked away it counts as a KillHaMa kill.
 */
using UnityEngine;

/// <summary>
/// 横向移动怪
/// </summary>
public class LeftHaMaObs : MonsterBase
{
	public MoveDirType moveDirValue = MoveDirType.Right;

	public override void Init()
	{
		base.Init();
		if (moveDirValue == MoveDirType.Left)
		{
			moveDir = Vector3.left;
		}
		else
		{
			moveDir = Vector3.right;
		}
		moveSpeed = 10f;
	}

	/// <summary>A toad knocked away counts for the level's KillHaMa mission.</summary>
	protected override void PlayHitObsAction()
	{
		base.PlayHitObsAction();
		// The pre-increment passes the new count, so 3 becomes 4 before the check.
		MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.KillHaMa, ++GameData.Instance.KillHaMaCount);
	}

	public override void TriggerItemAnimation()
	{
		monsterAnimator.Run();
		StartCoroutine("MovingItem");
	}
}
