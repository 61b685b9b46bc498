/*
 * Flies MoveObj along each iTweenPath in turn using a linear DOTween Catmull-Rom tween. After each
 * path it waits the tween's duration plus a random 5 to 10 seconds, then moves on, wrapping back
 * to the first path after the last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class PathMove : MonoBehaviour
{
    public Transform MoveObj;
    public iTweenPath[] ItweenPath;
    public float duration;

    void OnEnable()
    {
        // Missing paths, no object or a zero duration leave it idle. Stopping before starting
        // keeps re-enabling from running two loops at once.
        if (ItweenPath == null || ItweenPath.Length == 0 || MoveObj == null || duration == 0)
            return;
        StopCoroutine("MovePaths");
        StartCoroutine("MovePaths");
    }

    IEnumerator MovePaths()
    {
        int index = 0;
        while (true)
        {
            if (index >= ItweenPath.Length)
                index = 0;
            MoveObj.DOKill();
            List<Vector3> path = iTweenPath.GetSmoothPath(ItweenPath[index].nodes);
            MoveObj.localRotation = Quaternion.FromToRotation(path[path.Count - 1], path[0]);
            MoveObj.position = path[0];
            MoveObj.DOPath(path.ToArray(), duration, PathType.CatmullRom).SetEase(Ease.Linear);
            yield return new WaitForSeconds(Random.Range(duration + 5, duration + 10));
            index++;
        }
    }
}
