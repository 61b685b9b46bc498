using UnityEngine;
using DG.Tweening;

/// <summary>
/// A dropped fruit icon in the UI: it moves from the start to the target point and is recycled.
/// </summary>
public class DropFruit : MonoBehaviour
{
    public float moveTime = 0.5f;

    public void Move(Vector3 startPos, Vector3 targetPos)
    {
        startPos.z = 0;
        targetPos.z = 0;
        transform.position = startPos;
        transform.DOMove(targetPos, moveTime).OnComplete(Recycle);
    }

    void Recycle()
    {
        DropItemManager.Instance.Recycle(transform);
    }
}
