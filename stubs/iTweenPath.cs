// Stand-in for the iTween path editor component (iTweenPath): a list of nodes and a Catmull-Rom curve through them.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    const int StepsPerSegment = 10;

    public List<Vector3> nodes = new List<Vector3>();

    // Points on a Catmull-Rom curve that passes through every node, first node to last.
    public static List<Vector3> GetSmoothPath(List<Vector3> nodes)
    {
        var path = new List<Vector3>();
        int n = nodes.Count;
        if (n == 0) return path;
        path.Add(nodes[0]);
        for (int i = 0; i + 1 < n; i++)
        {
            Vector3 p0 = nodes[i > 0 ? i - 1 : 0], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[i + 2 < n ? i + 2 : n - 1];
            for (int s = 1; s <= StepsPerSegment; s++)
            {
                float t = s / (float)StepsPerSegment;
                path.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t)));
            }
        }
        return path;
    }
}
